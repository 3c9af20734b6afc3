/*
 * Copies level, current-level experience, next-level experience and health into a domain
 * PlayerProgress. Only a null response is rejected; the values are not range-checked.
 */
using System;
using Assets.Scripts.Domain.Model;
using Data.Model.Responses;
using Domain.Mapper;

namespace Data.Mapper {
    public class PlayerProgressMapper : IMapper<PlayerProgressResponse, PlayerProgress> {

        public PlayerProgressMapper() {
        }

        public PlayerProgress Map(PlayerProgressResponse playerProgress) {

            if (playerProgress == null) {
                throw new ArgumentNullException("playerProgress");
            }
            return new PlayerProgress(playerProgress.level, playerProgress.playerExperiencePointForLevel,
                                      playerProgress.experiencePointsForNextLevel,playerProgress.health);
        }
    }
}
