/*
 * Registers the aura systems in order. Timers are added for new auras and dropped for removed ones
 * before the countdown runs in the same pass.
 */
using Assets.Scripts.Game.Factory;
using Entitas;

namespace Game.Specials.PeriodicDamagingAura
{
    public sealed class PeriodicDamagingAuraSystems : Feature
    {
        public PeriodicDamagingAuraSystems(
            Contexts contexts,
            IEntityFactory entityFactory)
        {
            Add(new AddPeriodicDamagingAuraTimerSystem(contexts));
            Add(new RemovePeriodicDamagingAuraTimerSystem(contexts));
            Add(new PeriodicDamagingAuraTimerSystem(contexts, entityFactory));
        }
    }
}
