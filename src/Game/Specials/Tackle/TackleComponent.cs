/*
 * Multipliers applied to velocity and attack damage while a unit is tackling.
 */
using DeterministicSimulation;
using Entitas;

namespace Game.Specials.Tackle
{
    [Game]
    public sealed class TackleComponent : IComponent
    {
        public fint VelocityMultiplier;
        public fint AttackMultiplier;
    }
}
