/*
 * Player payload: Elo rating plus nested progress, profile and crown responses.
 */
using System;

namespace Data.Model.Responses
{
    [Serializable]
    public class PlayerResponse
    {
        public int eloRating;
        public PlayerProgressResponse playerProgressResponse;
        public PlayerProfileResponse playerProfileResponse;
        public PlayerCrownResponse playerCrownResponse;
    }
}
