/*
 * Pairs a player's progress before and after a level-up, and reports the change in health between
 * them.
 */
using Assets.Scripts.Domain.Model;

namespace Domain.Model
{
    public class PlayerLevelUpInfo
    {
        public PlayerProgress OldPlayerProgress { get; private set; }
        public PlayerProgress NewPlayerProgress { get; private set; }
    
        public PlayerLevelUpInfo(PlayerProgress oldPlayerProgress, PlayerProgress newPlayerProgress)
        {
            OldPlayerProgress = oldPlayerProgress;
            NewPlayerProgress = newPlayerProgress;
        }

        /// <summary>
        /// New health minus old health. For example, 120 after and 100 before gives 20. A drop
        /// gives a negative result.
        /// </summary>
        public int GetHealthDifference()
        {
            return NewPlayerProgress.Health - OldPlayerProgress.Health;
        }
    }
}
