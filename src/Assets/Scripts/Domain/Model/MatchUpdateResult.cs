/*
 * Groups the player, rating score and chest boards produced by a match update. The constructor
 * rejects null for any of the three, so every property is non-null after construction.
 */
using System;
using System.Collections.Generic;
using Domain.Model;

namespace Assets.Scripts.Domain.Model
{
    public class MatchUpdateResult
    {
        public MatchUpdateResult(Player player, RatingScore ratingScore, List<PlayerChestBoard> playerChestBoardses)
        {
            // The checks run in parameter order, so when several arguments are null the exception
            // names the first one, player.
            if (player == null)
            {
                throw new ArgumentNullException("player");
            }
            if (ratingScore == null)
            {
                throw new ArgumentNullException("ratingScore");
            }
            if (playerChestBoardses == null)
            {
                throw new ArgumentNullException("playerChestBoardses");
            }
            Player = player;
            RatingScore = ratingScore;
            // The list reference itself is kept, not copied.
            PlayerChestBoards = playerChestBoardses;
        }

        public Player Player { get; private set; }
        public RatingScore RatingScore { get; private set; }
        public List<PlayerChestBoard> PlayerChestBoards { get; private set; }
    }
}
