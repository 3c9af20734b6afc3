using DeterministicSimulation;

namespace Game.Ai
{
    /// <summary>
    /// Plays for the AI side each simulation step.
    /// </summary>
    public interface IAiStrategy
    {
        void Update(fint deltaTime, GameEntity playerEntity);
    }
}
