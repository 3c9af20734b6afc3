/*
 * Counts down the cooldown of every entity in the AttackCoolDown group each time a Step entity is
 * collected. Once the time reaches zero the component is removed, so its absence marks an entity
 * whose cooldown is over.
 */
using System.Collections.Generic;
using DeterministicSimulation;
using Entitas;

namespace Assets.Scripts.Game.Attack
{

	public class AttackCoolDownSystem : ReactiveSystem<GameEntity>
	{
		private readonly IGroup<GameEntity> _group;
		public AttackCoolDownSystem(Contexts contexts) : base(contexts.game)
		{
			_group = contexts.game.GetGroup(GameMatcher.AttackCoolDown);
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
				foreach (var coolDownEntity in _group.GetEntities())
				{
					// Example: 0.3 remaining minus a 0.5 step gives -0.2, so the component is
					// removed rather than stored with a negative time.
					var timer = coolDownEntity.attackCoolDown.CurrentTime - entity.step.FixedDeltaTime;
					if (timer <= fint.zero)
					{
						coolDownEntity.RemoveAttackCoolDown();
					}
					else
					{
						coolDownEntity.ReplaceAttackCoolDown(timer);
					}
				}
			}
		}
	}
}
