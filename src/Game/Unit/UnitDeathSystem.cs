/*
 * Switches units that start dying into their dead state. Their action becomes Dead, and they are
 * no longer damageable or active.
 */
using System.Collections.Generic;
using DeterministicSimulation;
using Entitas;
using Game.Lane;

namespace Game.Unit
{
    public class UnitDeathSystem : ReactiveSystem<GameEntity>
    {
        public UnitDeathSystem(Contexts contexts) : base(contexts.game)
        {
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Dying, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.isDying && entity.isUnit;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            for (var index = 0; index < entities.Count; index++)
            {
                var entity = entities[index];
                entity.ReplaceAction(Assets.Scripts.Game.Unit.Action.Dead);
                entity.isDamageable = false;
                entity.isActive = false;

                // Gives the dead unit an age starting at zero and a maximum age of one half.
                // Entitas Add methods throw if the component is already present.
                entity.AddAge(fint.zero);
                entity.AddMaxAge(fint.half);
            }
        }
    }
}
