/*
 * Drops the aura timer when the aura component is removed, keeping the two components paired.
 */
using Entitas;

namespace Game.Specials.PeriodicDamagingAura
{
    public class RemovePeriodicDamagingAuraTimerSystem : ReactiveSystem<GameEntity>
    {
        public RemovePeriodicDamagingAuraTimerSystem(Contexts contexts) : base(contexts.game)
        {
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.PeriodicDamagingAura.Removed());
        }

        protected override bool Filter(GameEntity entity)
        {
            // Rechecks state at execute time, so an aura re-added since collection, or a timer
            // already gone, is left alone.
            return !entity.hasPeriodicDamagingAura && entity.hasPeriodicDamagingAuraTime;
        }

        protected override void Execute(System.Collections.Generic.List<GameEntity> entities)
        {
            entities.ForEach(entity => { entity.RemovePeriodicDamagingAuraTime(); });
        }
    }
}
