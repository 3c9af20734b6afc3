/*
 * Converts a player response into a Player with its Elo rating, progress, profile and crown count.
 * Progress is delegated to an injected mapper, while profile and crown are built here, each
 * rejecting a null section with ArgumentNullException. How a null progress section is handled
 * depends on the injected mapper.
 */
using System;
using Assets.Scripts.Domain.Model;
using Data.Model.Responses;
using Domain.Mapper;

namespace Data.Mapper
{
    public class PlayerModelMapper : IMapper<PlayerResponse, Player>
    {
        private readonly IMapper<PlayerProgressResponse, PlayerProgress> _playerProgressMapper;

        public PlayerModelMapper(IMapper<PlayerProgressResponse, PlayerProgress> playerProgressMapper)
        {
            _playerProgressMapper = playerProgressMapper;
        }

        public Player Map(PlayerResponse playerResponse)
        {
            if (playerResponse == null)
            {
                throw new ArgumentNullException("playerResponse");
            }

            // Profile is checked before crown, so when both sections are missing the exception
            // names playerProfile.
            PlayerProgress progress = _playerProgressMapper.Map(playerResponse.playerProgressResponse);
            PlayerProfile profile = GetPlayerProfile(playerResponse.playerProfileResponse);
            PlayerCrown crown = GetPlayerCrown(playerResponse.playerCrownResponse);

            return new Player(playerResponse.eloRating, progress, profile, crown);
        }

        private PlayerProfile GetPlayerProfile(PlayerProfileResponse playerProfile)
        {
            if (playerProfile == null)
            {
                throw new ArgumentNullException("playerProfile");
            }

            // Coins and the win, loss and draw counts are copied without validation or totals.
            return new PlayerProfile(playerProfile.coins, playerProfile.matchWin, playerProfile.matchLoss, playerProfile.matchDraw);
        }

        private PlayerCrown GetPlayerCrown(PlayerCrownResponse playerCrown)
        {
            if (playerCrown == null)
            {
                throw new ArgumentNullException("playerCrown");
            }

            return new PlayerCrown(playerCrown.quantityCrowns);
        }
    }
}
