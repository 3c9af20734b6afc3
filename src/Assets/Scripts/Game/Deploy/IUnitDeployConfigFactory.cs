/*
 * Builds a UnitDeployConfig from a sub-lane offset and a start-ahead offset.
 */
namespace Assets.Scripts.Game.Deploy
{
    public interface IUnitDeployConfigFactory
    {
        UnitDeployConfig Create(float subLaneOffset, int startAheadOffset);
    }
}
