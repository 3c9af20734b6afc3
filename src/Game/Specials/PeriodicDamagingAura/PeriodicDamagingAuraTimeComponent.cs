/*
 * Simulation time left until the aura's next damage pulse.
 */
using DeterministicSimulation;
using Entitas;

namespace Game.Specials.PeriodicDamagingAura
{
    [Game]
    public sealed class PeriodicDamagingAuraTimeComponent : IComponent
    {
        public fint Time;
    }
}
