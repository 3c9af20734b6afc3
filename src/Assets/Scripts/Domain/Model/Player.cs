/*
 * Player state made of a rating plus progress, profile and crown objects. Null parts are replaced
 * with zero-valued defaults, so the properties are non-null right after construction.
 */
using System;

namespace Assets.Scripts.Domain.Model
{
    public class Player : global::Domain.Model.IPlayer
    {
        private int _eloRating;

        public Player(int eloRating, PlayerProgress playerProgress, PlayerProfile playerProfile, PlayerCrown playerCrown)
        {
            EloRating = eloRating;
            // A null argument becomes a zeroed object here, so code reading PlayerCrown,
            // PlayerProgress or PlayerProfile right after construction needs no null check.
            PlayerCrown = playerCrown ?? new PlayerCrown(0);
            PlayerProgress = playerProgress ?? new PlayerProgress(0, 0, 0, 0);
            PlayerProfile = playerProfile ?? new PlayerProfile(0, 0, 0, 0);
        }

        public PlayerProgress PlayerProgress { get; set; }
        public PlayerProfile PlayerProfile { get; private set; }
        public PlayerCrown PlayerCrown { get; private set; }
        public int EloRating
        {
            get { return _eloRating; }
            // The rating is clamped at zero. For example, setting -20 stores 0, and this applies
            // to later writes as well as the constructor.
            set { _eloRating = Math.Max(0, value); }
        }
    }
}
