/*
 * Builds the domain match settings from a settings response, converting several numeric fields
 * into fint values and flattening the nested tutorial settings. A null at any level (the response,
 * its tutorial settings or the AI player list) throws ArgumentNullException, so every one is
 * required.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Domain.Model;
using Data.Model.Responses;
using DeterministicSimulation;
using Domain.Mapper;

namespace Assets.Scripts.Data.Mapper {
    public class SettingResponseMapper : IMapper<SettingsResponse, MatchSetting> {

        public SettingResponseMapper() {
        }

        public MatchSetting Map(SettingsResponse matchSettings) {
            if (matchSettings == null) {
                throw new ArgumentNullException("matchSettings");
            }

            // delayQuestion and battlefieldLength are parsed from strings, while delayElixir goes
            // through the float factory; the remaining fields pass through unchanged. The argument
            // order must match the MatchSetting constructor.
            return new MatchSetting(matchSettings.matchTime, fint.CreateFromString(matchSettings.delayQuestion), matchSettings.elixirByCorrectAnswer,
                                    matchSettings.answersByQuestions, matchSettings.unitUsedCooldown, fint.CreateFromFloat_Warning(matchSettings.delayElixir),
                                    matchSettings.maxElixir, fint.CreateFromString(matchSettings.battlefieldLength), matchSettings.limitCrowns,
                                    GetTutorialSettings(matchSettings.tutorialSettingsResponse),matchSettings.initialElixir,matchSettings.matchmakingTimeout);
        }

        private TutorialSettings GetTutorialSettings(TutorialSettingsResponse tutorialSettings) {
            if (tutorialSettings == null) {
                throw new ArgumentNullException("tutorialSettings");
            }

            return new TutorialSettings(tutorialSettings.limitCrowns, GetAiPlayerList(tutorialSettings.aiPlayers));
        }

        private List<string> GetAiPlayerList(List<TutorialAiPlayerPositionResponse> tutorialAiPlayers) {
            if (tutorialAiPlayers == null) {
                throw new ArgumentNullException("tutorialAiPlayers");
            }

            // Keeps only each AI entry's playerCode, in list order; the tutorial settings receive
            // those codes, not the position responses.
            return tutorialAiPlayers.Select(player => player.playerCode).ToList();
        }
    }
}
