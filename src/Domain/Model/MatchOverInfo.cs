/*
 * Immutable summary shown when a match ends: rating score, both player names, crowns won, whether
 * training mode was on, and the remaining time in seconds. Values are stored in readonly fields
 * and exposed through getter-only properties.
 */
using Assets.Scripts.Domain.Model;

namespace Domain.Model
{
    public class MatchOverInfo
    {
        private readonly RatingScore _ratingScore;
        private readonly string _localPlayerName;
        private readonly string _remotePlayerName;
        private readonly int _crownsWon;
        private readonly int _remainingTimeInSeconds;

        /// <summary>
        /// Public field that holds the same value the TrainingMode property returns.
        /// </summary>
        public readonly bool _trainingMode;

        /// <summary>
        /// Nothing is validated, and crownsWon and remainingTimeInSeconds are kept exactly as
        /// passed.
        /// </summary>
        public MatchOverInfo(RatingScore ratingScore, string localPlayerName, string remotePlayerName, int crownsWon, bool trainingMode, int remainingTimeInSeconds)
        {
            _ratingScore = ratingScore;
            _localPlayerName = localPlayerName;
            _remotePlayerName = remotePlayerName;
            _crownsWon = crownsWon;
            _trainingMode = trainingMode;
            _remainingTimeInSeconds = remainingTimeInSeconds;
        }

        public RatingScore Score
        {
            get { return _ratingScore; }
        }

        public string LocalPlayerName
        {
            get { return _localPlayerName; }
        }

        public string RemotePlayerName
        {
            get { return _remotePlayerName; }
        }

        public int CrownsWon
        {
            get { return _crownsWon; }
        }

        public bool TrainingMode
        {
            get { return _trainingMode; }
        }

        /// <summary>
        /// Reports the seconds value exactly as given to the constructor.
        /// </summary>
        public int RemainingTimeInSeconds
        {
            get { return _remainingTimeInSeconds; }
        }
    }
}
