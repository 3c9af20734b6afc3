/*
 * Immutable record of a rated match outcome: both players' Elo ratings, each side's rating
 * difference and the MatchResult, all set through the constructor.
 */
namespace Assets.Scripts.Domain.Model
{
    public class RatingScore
    {

        public RatingScore(int playerEloRating,
            int opponentEloRating,
            int playerEloRatingDifference,
            int opponentEloRatingDifference,
            MatchResult matchResult)
        {
            PlayerEloRating = playerEloRating;
            OpponentEloRating = opponentEloRating;
            PlayerEloRatingDifference = playerEloRatingDifference;
            OpponentEloRatingDifference = opponentEloRatingDifference;
            MatchResult = matchResult;
        }

        public int PlayerEloRating
        {
            get; private set;
        }

        public int OpponentEloRating
        {
            get; private set;
        }

        public int PlayerEloRatingDifference
        {
            get; private set;
        }

        public int OpponentEloRatingDifference
        {
            get; private set;
        }

        /// <summary>
        /// MatchResult is the only property with a public setter, so it alone can change after
        /// construction; the four ratings stay fixed.
        /// </summary>
        public MatchResult MatchResult
        {
            get; set;
        }
    }
}
