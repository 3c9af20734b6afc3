/*
 * Maps the AI settings response into AiSettings, keeping the player code and the two move-interval
 * values as they arrive and parsing answer frequency and answer accuracy from strings with
 * fint.CreateFromString.
 */
using System;
using Data.Model.Responses;
using DeterministicSimulation;
using Domain.Mapper;
using Domain.Model.Ai;

namespace Data.Mapper
{
    public class AiSettingsMapper : IMapper<AiSettingsResponse, AiSettings>
    {
        public AiSettings Map(AiSettingsResponse aiSettings)
        {
            if (aiSettings == null)
            {
                throw new ArgumentNullException("aiSettings");
            }

            // Frequency and accuracy travel as strings and are parsed here, so a malformed value
            // is handled by whatever fint.CreateFromString does with it.
            return new AiSettings
                (
                    aiSettings.aiPlayerCode,
                    fint.CreateFromString(aiSettings.answerFrequency),
                    fint.CreateFromString(aiSettings.answerAccuracy),
                    aiSettings.minTimeBetweenMoves,
                    aiSettings.maxTimeBetweenMoves
                );
        }
    }
}
