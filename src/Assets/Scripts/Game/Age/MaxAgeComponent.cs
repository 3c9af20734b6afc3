/*
 * Age at or beyond which MaxAgeSystem flags the entity for destruction.
 */
using Entitas;
using DeterministicSimulation;

namespace Assets.Scripts.Game.Age
{
    [Game]
    public sealed class MaxAgeComponent : IComponent
    {
        public fint MaxAge;
    }
}
