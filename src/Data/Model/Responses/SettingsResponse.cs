/*
 * Match settings for time, question delay, elixir gain, limits and cooldowns, crown limits, the
 * matchmaking timeout, and nested tutorial settings. Some timing values arrive as strings rather
 * than numbers.
 */
using System;

namespace Data.Model.Responses
{
    [Serializable]
    public class SettingsResponse
    {
        public int matchTime;
        public string delayQuestion;
        public int elixirByCorrectAnswer;
        public int answersByQuestions;
        public int unitUsedCooldown;
        public float delayElixir;
        public int maxElixir;
        public string battlefieldLength;
        public int limitCrowns;
        public int initialElixir;
        public int matchmakingTimeout;
        public int limitTutorialCrowns;
        public TutorialSettingsResponse tutorialSettingsResponse;
    }
}
