/*
 * Counts down the wind-up timer of every entity in the AttackWindUp group each time a Step entity
 * is collected, and removes the component when the timer runs out. RenderUnitAnimationSystem reads
 * the presence of this component as the attacking flag for fighting units.
 */
using System.Collections.Generic;
using Assets.Scripts.Game.Attack;
using DeterministicSimulation;
using Entitas;

namespace Assets.Scripts.Game.Attack
{
	public class AttackWindUpSystem : ReactiveSystem<GameEntity>
	{
		private readonly IGroup<GameEntity> _group;
		public AttackWindUpSystem(Contexts contexts) : base(contexts.game)
		{
			_group = contexts.game.GetGroup(GameMatcher.AttackWindUp);
		}

		protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
		{
			return context.CreateCollector(GameMatcher.Step);
		}

		protected override bool Filter(GameEntity entity)
		{
			return entity.hasStep;
		}

		protected override void Execute(List<GameEntity> entities)
		{
			foreach (var entity in entities)
			{
				foreach (var windUpEntity in _group.GetEntities())
				{
					UpdateCoolDown(entity.step.FixedDeltaTime, windUpEntity);
				}
			}
		}

		/// <summary>
		/// Subtracts the step delta from the wind-up. A result at or below zero, such as 0.1 -
		/// 0.25, removes the component instead of storing a negative time.
		/// </summary>
		private void UpdateCoolDown(fint deltaTime, GameEntity windUpEntity)
		{
			var timer = windUpEntity.attackWindUp.CurrentTime - deltaTime;
			if (timer <= fint.zero)
			{
				windUpEntity.RemoveAttackWindUp();
			}
			else
			{
				windUpEntity.ReplaceAttackWindUp(timer);
			}
		}
	}
}
