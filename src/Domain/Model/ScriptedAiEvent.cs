/*
 * A scripted AI action: play a given unit in a lane at a deterministic fint time. The values are
 * stored without checks.
 */
using DeterministicSimulation;

namespace Domain.Model
{
    public class ScriptedAiEvent
    {
        public ScriptedAiEvent(fint eventTime, IUnit unitToPlay, int lane)
        {
            EventTime = eventTime;
            UnitToPlay = unitToPlay;
            Lane = lane;
        }

        public fint EventTime { get; private set; }
        public IUnit UnitToPlay { get; private set; }
        public int Lane { get; private set; }
    }
}
