/*
 * AI behaviour settings: player code, answer frequency and accuracy, and the min and max time
 * between moves.
 */
using System;

namespace Data.Model.Responses
{
    [Serializable]
    public class AiSettingsResponse
    {
        public string aiPlayerCode;
        public string answerFrequency;
        public string answerAccuracy;
        public int minTimeBetweenMoves;
        public int maxTimeBetweenMoves;
    }
}
