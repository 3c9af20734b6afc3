/*
 * Builds a battle system from a simulation rate and the ids of both players.
 */
using Assets.Scripts.Game.Factory;
using Entitas;
using DeterministicSimulation;

namespace Assets.Scripts.Game
{
    public interface IBattleSystemCreator
    {
        IBattleSystem Create(fint simulationRate, string mePlayerId, string opponentPlayerId);
    }
}
