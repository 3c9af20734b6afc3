/*
 * Holds the settings an AI player is created with: its code, answer frequency and accuracy as
 * DeterministicSimulation.fint values, and minimum and maximum times between moves. All values are
 * set once in the constructor and have private setters. Only a null code is rejected, and the
 * other values are stored as given, with no check on how the two move times compare.
 */
using System;

namespace Domain.Model.Ai
{
    public class AiSettings
    {
        public AiSettings(string aiPlayerCode, DeterministicSimulation.fint answerFrequency, DeterministicSimulation.fint answerAccuracy, int minTimeBetweenMoves,
            int maxTimeBetweenMoves)
        {
            if (aiPlayerCode == null)
            {
                throw new ArgumentNullException("aiPlayerCode");
            }
            AiPlayerCode = aiPlayerCode;
            AnswerFrequency = answerFrequency;
            AnswerAccuracy = answerAccuracy;
            MinTimeBetweenMoves = minTimeBetweenMoves;
            MaxTimeBetweenMoves = maxTimeBetweenMoves;
        }

        public string AiPlayerCode { get; private set; }

        public DeterministicSimulation.fint AnswerFrequency { get; private set; }

        public DeterministicSimulation.fint AnswerAccuracy { get; private set; }

        public int MinTimeBetweenMoves { get; private set; }

        public int MaxTimeBetweenMoves { get; private set; }
    }
}
