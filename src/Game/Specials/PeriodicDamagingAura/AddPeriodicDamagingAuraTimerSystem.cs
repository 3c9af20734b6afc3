/*
 * Starts the pulse timer of a periodic damaging aura when the aura component is added.
 */
using Entitas;

namespace Game.Specials.PeriodicDamagingAura
{
    public class AddPeriodicDamagingAuraTimerSystem : ReactiveSystem<GameEntity>
    {
        public AddPeriodicDamagingAuraTimerSystem(Contexts contexts) : base(contexts.game)
        {
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.PeriodicDamagingAura.Added());
        }

        protected override bool Filter(GameEntity entity)
        {
            // The timer check keeps an entity that already has a timer from getting a second Add.
            return entity.hasPeriodicDamagingAura && !entity.hasPeriodicDamagingAuraTime;
        }

        protected override void Execute(System.Collections.Generic.List<GameEntity> entities)
        {
            entities.ForEach(entity =>
            {
                // Starting at the full Period means the first pulse comes one period after the
                // aura appears, not at once.
                entity.AddPeriodicDamagingAuraTime(entity.periodicDamagingAura.Period);
            });
        }
    }


}
