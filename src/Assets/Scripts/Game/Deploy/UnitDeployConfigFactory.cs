/*
 * Builds deploy configs only after checking that the sub-lane offset lies between 0 and 1
 * inclusive and that the ahead offset is not negative. Otherwise it throws
 * ArgumentOutOfRangeException.
 */
using System;

namespace Assets.Scripts.Game.Deploy
{
    public class UnitDeployConfigFactory : IUnitDeployConfigFactory
    {
        public UnitDeployConfig Create(float subLaneOffset, int startAheadOffset)
        {
            if (subLaneOffset > 1.0f || subLaneOffset < 0f)
            {
                throw new ArgumentOutOfRangeException("Unit subLaneOffset is out of range ");
            }

            if (startAheadOffset < 0)
            {
                throw new ArgumentOutOfRangeException("Unit startAhead is out of range ");
            }

            return new UnitDeployConfig(subLaneOffset, startAheadOffset);
        }
    }
}
