/*
 * Returns the deploy config stored at the requested index of a fixed list, and throws
 * ArgumentOutOfRangeException for any index outside the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Game.Deploy
{
    public class ManualDeployStrategy : IDeployStrategy
    {
        private readonly List<UnitDeployConfig> _deployConfigs;

        public ManualDeployStrategy(List<UnitDeployConfig> deployConfigs)
        {
            // The list reference is stored as passed, so later changes made by the caller show up
            // here.
            _deployConfigs = deployConfigs;
        }

        public UnitDeployConfig GetDeployConfig(int index)
        {
            if (index < 0 || index >= _deployConfigs.Count)
            {
                throw new ArgumentOutOfRangeException("Invalid deploy config index");
            }

            return _deployConfigs[index];
        }
    }
}
