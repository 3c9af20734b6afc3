using DeterministicSimulation;
using Entitas;

namespace Assets.Scripts.Game.Time
{
    /// <summary>
    /// Action to run once Delay seconds of steps have elapsed.
    /// </summary>
    [Game]
    public class DelayedActionComponent : IComponent
    {
        public fint Delay;
        public DelayedAction Action;
    }
}
