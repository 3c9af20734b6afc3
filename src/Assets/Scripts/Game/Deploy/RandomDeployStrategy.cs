/*
 * Ignores the index and returns a config at a sub-lane offset drawn uniformly from the given
 * options, with an ahead offset of 0.
 */
using System;

namespace Assets.Scripts.Game.Deploy
{
    public class RandomDeployStrategy : IDeployStrategy
    {
        private readonly Random _random;
        private readonly float[] _laneOptions;

        public RandomDeployStrategy(float[] laneOptions, Random random)
        {
            _random = random;
            _laneOptions = laneOptions;
        }

        public UnitDeployConfig GetDeployConfig(int index)
        {
            // The Random instance comes from the caller, so each call advances whatever sequence
            // the caller shares with it.
            var randomValue = _laneOptions[_random.Next(_laneOptions.Length)];
            return new UnitDeployConfig(randomValue, 0);
        }
    }
}
