/*
 * Settings of an aura that repeatedly deals Damage within Radius once every Period of simulation
 * time.
 */
using DeterministicSimulation;
using Entitas;

namespace Game.Specials.PeriodicDamagingAura
{
    [Game]
    public sealed class PeriodicDamagingAuraComponent : IComponent
    {
        public int Damage;
        public fint Radius;
        public fint Period;
    }
}
