/*
 * Wraps another deploy strategy and pushes each of its configs further ahead by a fixed share of
 * the battlefield length, while keeping the parent's sub-lane offset. The result is built through
 * the factory, so the factory's range checks apply to the shifted offset.
 */
using DeterministicSimulation;

namespace Assets.Scripts.Game.Deploy
{
    public class CustomAheadOffsetDeployStrategy : IDeployStrategy
    {
        private readonly IDeployStrategy _parentDeployStrategy;
        private readonly fint _battleFieldLength;
        private readonly fint _offsetPercentage;
        private readonly IUnitDeployConfigFactory _deployConfigFactory;

        public CustomAheadOffsetDeployStrategy(IUnitDeployConfigFactory deployConfigFactory, IDeployStrategy parentDeployStrategy, fint battleFieldLenth, fint offsetPercentage)
        {
            _parentDeployStrategy = parentDeployStrategy;
            _battleFieldLength = battleFieldLenth;
            _offsetPercentage = offsetPercentage;
            _deployConfigFactory = deployConfigFactory;
        }

        public virtual UnitDeployConfig GetDeployConfig(int index)
        {
            var parentDeployConfig = _parentDeployStrategy.GetDeployConfig(index);
            // Example: a length of 100 and a percentage of 0.3 give 30, so a parent ahead offset
            // of 50 becomes 80 once ToInt converts the product.
            var totalOffset = _battleFieldLength * _offsetPercentage;

            return _deployConfigFactory.Create(parentDeployConfig.SubLaneOffset, parentDeployConfig.StartAheadOffset + totalOffset.ToInt());
        }
    }
}
