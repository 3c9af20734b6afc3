/*
 * Runs the battle tutorial as a linear sequence of steps: welcome, dome, card drag, unit cost,
 * question answering and end. Start subscribes to entity-added events on three game context groups
 * and enters the first step. Each step configures the view when it is entered, and EndTutorialStep
 * moves to the next enum value. Message-only steps advance on a message click; the others advance
 * on played cards, answered questions or game time seen through those group events. DetachView
 * removes the subscriptions.
 */
using Assets.Scripts.Ui.Base;
using Game.Battle.Connection;

namespace Ui.Screens.BattleTutorial
{
    public class BattleTutorialPresenter : BasePresenter<IBattleTutorialView>
    {
        /// <summary>
        /// Count of the player's own card plays since Start that ends the unit cost step; the play
        /// made during the drag step counts, so one more play is enough.
        /// </summary>
        private const int SpawnedUnitsCountTarget = 2;
        /// <summary>
        /// Seconds of game step time spent in the unit cost step after which the step ends even
        /// without another card.
        /// </summary>
        private const int ElapsedTimeTarget = 10;
        private readonly GameContext _gameContext;
        private readonly IBattleClientBehavior _battleClientBehavior;
        private bool _isShowingTutorialMessage;
        private TutorialStep _currentTutorialStep;
        private int _spawnedUnitsCount;
        private float _elapsedTimeSinceFirstUnitPlayed;

        public BattleTutorialPresenter(GameContext context, IBattleClientBehavior battleClientBehavior)
        {
            _gameContext = context;
            _battleClientBehavior = battleClientBehavior;
        }

        public void DetachView()
        {
            UnsubscribeFromEvents();
        }

        public void Start()
        {
            SubscribeToEvents();
            GetView().ShowQuestion(false);
            SetTutorialStep(TutorialStep.Welcome);
        }

        public void TutorialMessageClicked()
        {
            // Clicks only advance steps that need no action; during the drag, unit cost and
            // question steps a click is ignored and game events advance the step instead.
            if (_isShowingTutorialMessage && !StepRequiresActionToProgress(_currentTutorialStep))
            {
                EndTutorialStep();
            }
        }

        public void CardDragged()
        {
            GetView().ShowEnergyFillEffect();
            GetView().HideHighlights();
        }

        private bool StepRequiresActionToProgress(TutorialStep step)
        {
            return step == TutorialStep.AnswerQuestion || step == TutorialStep.DragCard ||
                   step == TutorialStep.UnitCost;
        }

        private void SubscribeToEvents()
        {
            _gameContext.GetGroup(GameMatcher.TryPlayCard).OnEntityAdded += OnCardPlayed;
            _gameContext.GetGroup(GameMatcher.AnswerQuestion).OnEntityAdded += OnQuestionAnswered;
            _gameContext.GetGroup(GameMatcher.Step).OnEntityAdded += OnTimeElapsed;
        }

        private void UnsubscribeFromEvents()
        {
            _gameContext.GetGroup(GameMatcher.TryPlayCard).OnEntityAdded -= OnCardPlayed;
            _gameContext.GetGroup(GameMatcher.AnswerQuestion).OnEntityAdded -= OnQuestionAnswered;
            _gameContext.GetGroup(GameMatcher.Step).OnEntityAdded -= OnTimeElapsed;
        }

        /// <summary>
        /// Relies on enum order, since the next step is the next enum value. The shown handlers
        /// never call this at Ended; stepping past Ended would reach the default case and throw.
        /// </summary>
        private void EndTutorialStep()
        {
            _isShowingTutorialMessage = false;
            SetTutorialStep(_currentTutorialStep + 1);
        }

        /// <summary>
        /// Shows the message through the given view callback and marks a message as showing, which
        /// TutorialMessageClicked checks.
        /// </summary>
        private void ShowTutorialMessage(System.Action tutorialMessage)
        {
            tutorialMessage.Invoke();
            _isShowingTutorialMessage = true;
        }

        private void SetTutorialStep(TutorialStep tutorialStep)
        {
            _currentTutorialStep = tutorialStep;
            switch (tutorialStep)
            {
                case TutorialStep.Welcome:
                    GetView().ShowQuestion(false);
                    GetView().DisableHandView();
                    ShowTutorialMessage(GetView().ShowWelcomeMessage);
                    break;
                case TutorialStep.PointAtDome:
                    GetView().ShowDomeHighlight(true);
                    ShowTutorialMessage(GetView().ShowDomeMessage);
                    break;
                case TutorialStep.DragCard:
                    GetView().ShowDomeHighlight(false);
                    GetView().ShowCardPointer(true);
                    GetView().HighlightHandView();
                    GetView().UnblockAllInput();
                    ShowTutorialMessage(GetView().ShowDragCardMessage);
                    break;
                case TutorialStep.UnitCost:
                    GetView().ShowCardPointer(false);
                    GetView().HideHighlights();
                    ShowTutorialMessage(GetView().ShowUnitCostMessage);
                    break;
                case TutorialStep.AnswerQuestion:
                    // The battle client behaviour is stopped for this step and resumed when Ended
                    // is entered.
                    _battleClientBehavior.Stop();
                    GetView().ShowQuestion(true);
                    GetView().DisableHandView();
                    ShowTutorialMessage(GetView().ShowAnswerQuestionMessage);
                    break;
                case TutorialStep.Ended:
                    _battleClientBehavior.Resume();
                    GetView().UnblockAllInput();
                    GetView().HideTutorialMessage();
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("tutorialStep", tutorialStep, null);
            }
        }

        /// <summary>
        /// Counts only the player's plays and ignores enemy plays. The drag step ends on the first
        /// such play; the unit cost step ends once the count reaches 2, e.g. the first play ends
        /// DragCard with count 1 and the next makes 2 and ends UnitCost.
        /// </summary>
        private void OnCardPlayed(Entitas.IGroup<GameEntity> group, GameEntity entity, int index,
            Entitas.IComponent component)
        {
            if (!entity.tryPlayCard.IsEnemy)
            {
                _spawnedUnitsCount++;
                if (_currentTutorialStep == TutorialStep.DragCard ||
                    (_currentTutorialStep == TutorialStep.UnitCost && _spawnedUnitsCount >= SpawnedUnitsCountTarget))
                {
                    EndTutorialStep();
                }
            }
        }

        private void OnQuestionAnswered(Entitas.IGroup<GameEntity> group, GameEntity entity, int index,
            Entitas.IComponent component)
        {
            if (_currentTutorialStep == TutorialStep.AnswerQuestion)
            {
                EndTutorialStep();
            }
        }

        /// <summary>
        /// Adds each step's fixed delta only while in the unit cost step; once the sum exceeds 10
        /// seconds, the step ends.
        /// </summary>
        private void OnTimeElapsed(Entitas.IGroup<GameEntity> group, GameEntity entity, int index,
            Entitas.IComponent component)
        {
            if (_currentTutorialStep == TutorialStep.UnitCost)
            {
                _elapsedTimeSinceFirstUnitPlayed += entity.step.FixedDeltaTime.ToFloat();
                if (_elapsedTimeSinceFirstUnitPlayed > ElapsedTimeTarget)
                {
                    EndTutorialStep();
                }
            }
        }

        private enum TutorialStep
        {
            Welcome,
            PointAtDome,
            DragCard,
            UnitCost,
            AnswerQuestion,
            Ended
        }
    }
}
