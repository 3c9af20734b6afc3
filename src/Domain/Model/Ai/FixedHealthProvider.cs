/*
 * Health provider that returns one fixed positive value supplied at construction.
 */
using System;

namespace Domain.Model.Ai
{
    public class FixedHealthProvider : IHealthProvider
    {
        private const string HealthNonPositiveError = "Health must be a positive number";

        private readonly int _health;

        public FixedHealthProvider(int health)
        {
            // Zero and negative values throw, so GetHealth always returns at least 1.
            if (health <= 0)
            {
                throw new ArgumentOutOfRangeException("health", HealthNonPositiveError);
            }
            _health = health;
        }

        public int GetHealth()
        {
            return _health;
        }
    }
}
