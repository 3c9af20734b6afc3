/*
 * Gives the deploy configuration for a unit index.
 */
namespace Assets.Scripts.Game.Deploy
{
    public interface IDeployStrategy
    {
        UnitDeployConfig GetDeployConfig(int index);
    }
}
