using Assets.Scripts.Domain.Model;
using DeterministicSimulation;

namespace Game.Ai
{
    /// <summary>
    /// Picks the lane the AI plays its chosen card on.
    /// </summary>
    public interface ILaneChoosingStrategy
    {
        int ChooseLane(int[] lanesIndices, GameEntity[] units, fint battlefieldLength, UnitDefinition chosenCard);
    }
}
