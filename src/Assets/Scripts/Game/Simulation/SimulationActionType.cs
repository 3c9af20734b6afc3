/*
 * Simulation action kinds with fixed values: time, card play and stop.
 */
namespace Assets.Scripts.Game.Simulation
{
    public enum SimulationActionType
    {
        TIME = 0,
        PLAY_CARD = 1,
        STOP_SIMULATION = 2
    }
}
