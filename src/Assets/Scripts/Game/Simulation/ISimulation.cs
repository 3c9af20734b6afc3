/*
 * Drives a stepped simulation from real frame time and reports its step and fint time. It accepts
 * lockstep BattleCommands, and a separate call stops server commands.
 */
using Assets.Scripts.Game.Battle.Command;
using DeterministicSimulation;

namespace Assets.Scripts.Game.Simulation
{
    public interface ISimulation
    {
        void Start();

        void Stop();

        void Update(float realDeltaTime);

        int GetStep();

        fint GetSimulationTime();

        void AddLockstep(BattleCommand command);

        void StopServerCommands();
    }
}
