/*
 * Result of matchmaking: the multiplayer server URL, the match id, and the local and opponent
 * participants. All four are stored as passed, without validation.
 */
namespace Assets.Scripts.Domain.Model
{
    public class MatchmakingResult
    {
        public MatchmakingResult(string multiplayerServerUrl, string matchId, MatchmakingPlayer matchmakingPlayer, MatchmakingPlayer matchmakingOpponent)
        {
            MultiplayerServerUrl = multiplayerServerUrl;
            MatchId = matchId;
            MatchmakingPlayer = matchmakingPlayer;
            MatchmakingOpponent = matchmakingOpponent;
        }

        public string MultiplayerServerUrl { get; private set; }
        public string MatchId { get; private set; }
        public MatchmakingPlayer MatchmakingPlayer { get; private set; }
        public MatchmakingPlayer MatchmakingOpponent { get; private set; }
    }
}
