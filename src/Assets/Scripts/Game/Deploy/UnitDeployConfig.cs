/*
 * Pairs a sub-lane offset with a whole-number ahead offset; the ahead offset stays publicly
 * settable after construction.
 */
namespace Assets.Scripts.Game.Deploy
{
    public class UnitDeployConfig
    {
        public UnitDeployConfig(float subLaneOffset, int offset)
        {
            SubLaneOffset = subLaneOffset;
            StartAheadOffset = offset;
        }

        public float SubLaneOffset { get; private set; }
        public int StartAheadOffset { get; set; }
    }
}
