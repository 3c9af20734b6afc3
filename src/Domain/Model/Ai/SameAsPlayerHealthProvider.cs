/*
 * Health provider that mirrors the current player's health from the player repository.
 */
using Assets.Scripts.Domain.Repository;

namespace Domain.Model.Ai
{
    public class SameAsPlayerHealthProvider : IHealthProvider
    {
        private readonly IPlayerRepository _playerRepository;

        public SameAsPlayerHealthProvider(IPlayerRepository playerRepository)
        {
            _playerRepository = playerRepository;
        }

        /// <summary>
        /// Reads the repository on every call, so the value follows the player's health as it
        /// changes rather than being fixed at construction.
        /// </summary>
        public int GetHealth()
        {
            return _playerRepository.Get().PlayerProgress.Health;
        }
    }
}
