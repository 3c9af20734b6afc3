/*
 * Read-only match parameters passed in through one positional constructor. These cover match and
 * matchmaking timing, elixir amounts, answer counts, cooldown, battlefield length, crown count and
 * tutorial settings. The delays and battlefield length use the deterministic fint type, and the
 * other numbers are int.
 */
using DeterministicSimulation;

namespace Assets.Scripts.Domain.Model
{
    public class MatchSetting
    {
        /// <summary>
        /// Nothing is validated, and many int parameters sit next to each other, so arguments
        /// passed in the wrong order still compile. Callers must follow this exact order, in which
        /// tutorialSettings comes before initialElixir and matchmakingTimeout is last.
        /// </summary>
        public MatchSetting(int matchTime, fint delayQuestion, int elixirByCorrectAnswer,
            int answersByQuestions, int unitUsedCoolDown, fint delayElixir, int maxElixir, fint battlefieldLength,
            int quantityCrowns, TutorialSettings tutorialSettings, int initialElixir, int matchmakingTimeout)
        {
            MatchTime = matchTime;
            DelayQuestion = delayQuestion;
            ElixirByCorrectAnswer = elixirByCorrectAnswer;
            AnswersByQuestions = answersByQuestions;
            // The parameter unitUsedCoolDown is stored in the property spelled UnitUsedCooldown.
            UnitUsedCooldown = unitUsedCoolDown;
            DelayElixir = delayElixir;
            MaxElixir = maxElixir;
            BattlefieldLength = battlefieldLength;
            QuantityCrowns = quantityCrowns;
            TutorialSettings = tutorialSettings;
            InitialElixir = initialElixir;
            MatchmakingTimeout = matchmakingTimeout;
        }

        public int MatchTime { get; private set; }
        public fint DelayQuestion { get; private set; }
        public int ElixirByCorrectAnswer { get; private set; }
        public int AnswersByQuestions { get; private set; }
        public int UnitUsedCooldown { get; private set; }
        public fint DelayElixir { get; private set; }
        public int MaxElixir { get; private set; }
        public fint BattlefieldLength { get; private set; }
        public int QuantityCrowns { get; private set; }
        public TutorialSettings TutorialSettings { get; private set; }
        public int InitialElixir { get; private set; }
        public int MatchmakingTimeout { get; private set; }
    }
}
