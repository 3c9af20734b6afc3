/*
 * Unique component carrying the fixed time of one simulation step; systems react when it is added.
 */
using DeterministicSimulation;
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Assets.Scripts.Game.Tick
{
    [Game, Unique]
    public sealed class StepComponent: IComponent
    {
        public fint FixedDeltaTime;
    }
}
