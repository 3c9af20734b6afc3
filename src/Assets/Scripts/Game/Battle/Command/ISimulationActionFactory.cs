/*
 * Converts a received BattleCommand into a SimulationAction.
 */
using Assets.Scripts.Game.Battle.Command;
using Assets.Scripts.Game.Simulation;

namespace Assets.Scripts.Game.Battle.Command
{
    public interface ISimulationActionFactory
    {
        SimulationAction FromBattleCommand(BattleCommand command);
    }
}
