/*
 * Runs the battle screen for one match. The constructor subscribes handlers to Entitas groups for
 * remaining time, player gems, slot cooldowns, spawned units, slots, card play attempts and match
 * end, and each handler turns component changes for the non-enemy side into view calls. A question
 * and answer cycle moves forward through callbacks that each trigger the next view step, and
 * correct answers add gems through the entity factory. When the battle ends, the result is
 * reported to the match repositories, the returned player data is stored, and the view moves to
 * the game over or main menu screen. The shared state across calls is `_currentQuestion`,
 * `_answerEnabled` and `_timerShowed`.
 */
#region

using System;
using System.Collections.Generic;
using Assets.Scripts.Data.Log;
using Assets.Scripts.Data.Log.Amplitude;

using Assets.Scripts.Domain.Model;

using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Game;
using Assets.Scripts.Game.Battle.Logic;

using Assets.Scripts.Game.Factory;
using Game.Lane;

using Assets.Scripts.Game.Unit;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Utils.Log;
using DeterministicSimulation;
using Domain.Model;
using Entitas;
using Garvotor.Tutorial;
using Object = System.Object;
using UniRx;
using UnityEngine;
using Utils;

#endregion

namespace Ui.Screens.Battle
{
    public class BattlePresenter : BasePresenter<IBattleView>, StateChangeListener<BattleState>, OnBattleEnd
    {
        /// <summary>
        /// Threshold in seconds: once fewer than this many seconds remain, the time indicator is
        /// shown.
        /// </summary>
        private const int MinTimeToShowTimeIndicator = 60;
        /// <summary>
        /// Keeps the time indicator to a single showing; set when it is first shown and cleared at
        /// the end of `OnViewStart`.
        /// </summary>
        private bool _timerShowed;

        private readonly IPlayerRepository _playerRepository;
        private readonly IQuestionRepository _questionRepository;
        private readonly IEntityFactory _entityFactory;
        private readonly IMatchOverRepository _matchOverRepository;
        private readonly IFindOpponentRepository _findOpponentRepository;
        private readonly GameContext _context;
        private readonly User _user;
        /// <summary>
        /// Taken from `MatchSettings.MaxElixir` once at construction and passed to the view as the
        /// gem bar maximum.
        /// </summary>
        private readonly int _maxGems;
        private IGroup<GameEntity> _timeGroup;
        private IGroup<GameEntity> _playerGemGroup;
        private IGroup<GameEntity> _slotsCoolDownGroup;
        private IGroup<GameEntity> _spawnUnitGroup;
        private IGroup<GameEntity> _slotsGroup;
        private IGroup<GameEntity> _tryPlayCardGroup;
        /// <summary>
        /// Gate for `AnswerQuestion`: it becomes true only after the answer buttons finish
        /// animating in, and it is cleared by the first accepted answer, so repeated taps on one
        /// question are ignored.
        /// </summary>
        private bool _answerEnabled;
        /// <summary>
        /// Question now on screen; the delay callback uses it to mark the correct answer, and the
        /// answer handler uses it to check the answer and log it.
        /// </summary>
        private Question _currentQuestion;
        private readonly IEventLogger _eventLogger;
        private readonly MatchSetting _matchSettings;
        private readonly IBattleStateMachine _battleStateMachine;
        private readonly IChestBoardRespository _chestBoardRepository;
        private readonly ITutorialManager _tutorialManager;

        /// <summary>
        /// Opponent name shown on the game over screen after a training match, where there is no
        /// matchmaking opponent.
        /// </summary>
        private const string BotName = "George";

        /// <summary>
        /// Registers for battle state changes and the battle end callback, then subscribes every
        /// group handler at once, so component changes are caught from construction onward rather
        /// than from view start.
        /// </summary>
        public BattlePresenter(Domain.Repository.ISettingsRepository settingsRepository, IPlayerRepository playerRepository, IQuestionRepository questionRepository, User user, IEntityFactory entityFactory,
            IMatchOverRepository matchOverRepository, IEventLogger eventLogger, IBattleStateMachine battleStateMachine, IFindOpponentRepository findOpponentRepository, GameContext context,
            IChestBoardRespository chestBoardRepository, ITutorialManager tutorialManager)
        {
            _context = context;
            _playerRepository = playerRepository;
            _questionRepository = questionRepository;
            _entityFactory = entityFactory;
            _matchOverRepository = matchOverRepository;
            _tutorialManager = tutorialManager;
            _user = user;
            _matchSettings = settingsRepository.GetMatchSettings();
            _maxGems = _matchSettings.MaxElixir;
            _eventLogger = eventLogger;
            _battleStateMachine = battleStateMachine;
            _battleStateMachine.AddListener(this);
            _battleStateMachine.AddBattleEndListener(this);
            _findOpponentRepository = findOpponentRepository;
            _chestBoardRepository = chestBoardRepository;

            SubscribeTimeChanged();
            SubscribeGemChanged();
            SubscribeSlotsCoolDownChanged();
            SubscribeSpawnUnitAdded();
            SubscribeSlotAdded();
            SubscribeTryPlayCardRemoved();
            SubscribeMatchEnded();
        }

        /// <summary>
        /// Prepares the screen: it sets time and gem limits, draws slots that already exist, picks
        /// the tutorial or versus intro, hides the delay and energy widgets, and starts the first
        /// question.
        /// </summary>
        public void OnViewStart()
        {
            LogTutorialMatchStart();

            SetMatchInitialValues();
            ShowInitialUnits();
            ShowInitialScreen();
            GetView().HideQuestionDelay();
            GetView().HideEnergyEarning();
            GetView().ShowRemainingTime(_context.hasRemainingTime);
            NextQuestion(_questionRepository.GetNextQuestion());
            // Reset after `SetMatchInitialValues`, so an indicator shown while the initial match
            // time was set does not block a later showing.
            _timerShowed = false;
        }

        private void ShowInitialScreen()
        {
            if (_tutorialManager.IsInFirstTutorialStep())
            {
                GetView().ShowTutorialScreen();
            }
            else
            {
                GetView().ShowVersusScreen();
            }
        }

        /// <summary>
        /// `OnSlotAdded` fires only for slots added after subscription, so slots already in the
        /// group are drawn here; enemy slots are skipped.
        /// </summary>
        private void ShowInitialUnits()
        {
            foreach (var slot in _slotsGroup.GetEntities())
            {
                if (!slot.isEnemy)
                {
                    GetView().SetUnit(slot.slot.Position, slot.slot.Unit);
                }
            }
        }

        private void SubscribeMatchEnded()
        {
            _context.GetGroup(GameMatcher.MatchEnded).OnEntityAdded += OnMatchEnded;
        }

        /// <summary>
        /// Detaches every handler, including this one, so no view updates follow the end of the
        /// match; it then hides the question area and disables the cards.
        /// </summary>
        private void OnMatchEnded(IGroup<GameEntity> @group, GameEntity entity, int index, IComponent component)
        {
            DetachEvents();
            GetView().ShowQuestionContainer(false);
            GetView().DisableAllCards();
        }

        /// <summary>
        /// Starts the question cycle: it shows the text and answers, keeps the answer buttons
        /// hidden, starts the in animation and clears the last result; the buttons appear only
        /// after `QuestionDelayFinished`.
        /// </summary>
        public void NextQuestion(Question nextQuestion)
        {
            _currentQuestion = nextQuestion;
            GetView().SetQuestionText(nextQuestion.Text);
            GetView().SetAnswers(nextQuestion.Answers);
            GetView().ShowQuestion(true);
            GetView().ShowAnswerButtons(false);
            GetView().AnimateQuestionIn();
            GetView().ClearQuestionResult();
        }

        /// <summary>
        /// The time indicator check also runs here, so a match time under the threshold shows the
        /// indicator at start.
        /// </summary>
        private void SetMatchInitialValues()
        {
            SetRemainingTime(_matchSettings.MatchTime);
            SetMatchGemTime();
        }

        private void SetMatchGemTime()
        {
            GetView().SetMaxGems(_maxGems);
        }

        private void SubscribeGemChanged()
        {
            _playerGemGroup = _context.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.PlayerGem));
            _playerGemGroup.OnEntityUpdated += OnGemUpdated;
        }

        private void SubscribeTimeChanged()
        {
            _timeGroup = _context.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.RemainingTime));
            _timeGroup.OnEntityAdded += OnTimePassed;
        }

        private void SubscribeSlotsCoolDownChanged()
        {
            _slotsCoolDownGroup = _context.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.SlotCoolDown));
            _slotsCoolDownGroup.OnEntityUpdated += OnSlotsCoolDownUpdated;
        }

        /// <summary>
        /// Enemy slot cooldowns are ignored; the view receives progress, not time left.
        /// </summary>
        private void OnSlotsCoolDownUpdated(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
        {
            if (!entity.isEnemy)
            {
                var timeLeft = entity.slotCoolDown.CurrentCoolDown.ToFloat();
                var totalTime = entity.slotCoolDown.CoolDown.ToFloat();
                // Fraction of cooldown still left; for example, a cooldown of 4 with 1 remaining
                // gives 0.25, and the view receives 0.75.
                var percentage = timeLeft / totalTime;

                // At zero the cooldown is over, so the card plays its return animation instead of
                // a progress update.
                if (percentage > 0)
                {
                    GetView().UpdateCardSlotCoolDown(entity.slotCoolDown.SlotPosition, 1 - percentage);
                }
                else
                {
                    GetView().DoCardInAnimation(entity.slotCoolDown.SlotPosition);
                }
            }
        }

        private void SubscribeSpawnUnitAdded()
        {
            _spawnUnitGroup = _context.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.SpawnUnit));
            _spawnUnitGroup.OnEntityAdded += OnSpawnUnitAdded;
        }

        /// <summary>
        /// Only units spawned by the player are logged, keyed by the unit's card code.
        /// </summary>
        private void OnSpawnUnitAdded(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
        {
            if (!entity.spawnUnit.Enemy)
            {
                LogUnitSpawnEvent(entity.spawnUnit.Unit.GetCode());
            }
        }

        private void SubscribeSlotAdded()
        {
            _slotsGroup = _context.GetGroup(GameMatcher.Slot);
            _slotsGroup.OnEntityAdded += OnSlotAdded;
        }

        private void OnSlotAdded(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
        {
            if (!entity.isEnemy)
            {
                GetView().SetUnit(entity.slot.Position, entity.slot.Unit);
            }
        }

        private void SubscribeTryPlayCardRemoved()
        {
            _tryPlayCardGroup = _context.GetGroup(GameMatcher.TryPlayCard);
            _tryPlayCardGroup.OnEntityRemoved += OnTryPlayCardRemoved;
        }

        /// <summary>
        /// The entity has already lost the component when it is removed, so the removed component
        /// passed to the handler is read instead.
        /// </summary>
        private void OnTryPlayCardRemoved(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
        {
            var tryPlayCard = component as Assets.Scripts.Game.TryPlayCard.TryPlayCardComponent;

            // Reports whether the play attempt succeeded so the view can return the card to its
            // slot accordingly; enemy attempts are ignored.
            if (!tryPlayCard.IsEnemy)
            {
                GetView().ReturnCard(tryPlayCard.SlotPosition, tryPlayCard.Success);
            }
        }

        /// <summary>
        /// Detaches the view through the base class, then unsubscribes every group handler so the
        /// groups stop calling into a detached presenter.
        /// </summary>
        public void DetachView()
        {
            base.DetachView();
            DetachEvents();
        }

        /// <summary>
        /// Each handler subscribed in the constructor has a matching removal here.
        /// </summary>
        private void DetachEvents()
        {
            DetachGemChangedEvent();
            DetachTimeEvent();
            DetachSlotsCoolDownEvent();
            DetachSpawnUnitEvent();
            DetachSlotEvent();
            DetachTryPlayCardevent();
            DetachMatchEndedEvent();
        }

        private void DetachGemChangedEvent()
        {
            _playerGemGroup.OnEntityUpdated -= OnGemUpdated;
        }

        private void DetachTimeEvent()
        {
            _timeGroup.OnEntityAdded -= OnTimePassed;
        }

        private void DetachSlotsCoolDownEvent()
        {
            _slotsCoolDownGroup.OnEntityUpdated -= OnSlotsCoolDownUpdated;
        }

        private void DetachSpawnUnitEvent()
        {
            _spawnUnitGroup.OnEntityAdded -= OnSpawnUnitAdded;
        }

        private void DetachSlotEvent()
        {
            _slotsGroup.OnEntityAdded -= OnSlotAdded;
        }

        private void DetachTryPlayCardevent()
        {
            _tryPlayCardGroup.OnEntityRemoved -= OnTryPlayCardRemoved;
        }

        private void DetachMatchEndedEvent()
        {
            // Looks the group up again from the context with the same matcher, because no field
            // keeps it.
            _context.GetGroup(GameMatcher.MatchEnded).OnEntityAdded -= OnMatchEnded;
        }

        /// <summary>
        /// Step 2 of the cycle: after the question animates in, the view counts down the configured
        /// delay before any answers appear.
        /// </summary>
        public void QuestionInAnimationFinished()
        {
            GetView().ShowQuestionDelay(_matchSettings.DelayQuestion.ToFloat());
        }

        /// <summary>
        /// Step 4: answers become clickable only when their in animation finishes.
        /// </summary>
        public void AnswersInAnimationFinished()
        {
            _answerEnabled = true;
        }

        /// <summary>
        /// After the result animation, the question animates out; when that finishes,
        /// `QuestionOutAnimationFinished` fetches the next question, which closes the loop.
        /// </summary>
        public void QuestionResultAnimationFinished()
        {
            GetView().AnimateQuestionOut();
        }

        public void QuestionOutAnimationFinished()
        {
            NextQuestion(_questionRepository.GetNextQuestion());
        }

        /// <summary>
        /// Step 3: after the delay, the answer buttons are shown and animated in, with the correct
        /// index passed to the view.
        /// </summary>
        public void QuestionDelayFinished()
        {
            GetView().HideQuestionDelay();
            GetView().ShowAnswerButtons(true);
            GetView().AnimateAnswerButtonsIn(_currentQuestion.CorrectAnswer);
        }

        /// <summary>
        /// Step 5: checks the chosen index, shows and animates the result, and on a correct answer
        /// adds `ElixirByCorrectAnswer` gems to the player and shows how many were earned.
        /// </summary>
        public void AnswerQuestion(int index)
        {
            // Closing the gate before any other work makes sure one question yields at most one
            // result, one gem reward and one log event.
            if (!_answerEnabled) return;
            _answerEnabled = false;

            var isCorrectAnswer = _currentQuestion.IsCorrectAnswer(index);
            GetView().ShowQuestionResult(index, isCorrectAnswer);
            GetView().AnimateQuestionResult();
            if (isCorrectAnswer)
            {
                int gems = _matchSettings.ElixirByCorrectAnswer;
                _entityFactory.EarnGems(gems, false);
                GetView().ShowEnergyEarning(gems);
            }

            // Creates a short-lived entity with the AnswerQuestion flag and the destroying flag,
            // so game systems that match this flag can react to the answer; every answer creates
            // one, correct or not.
            var answer = _context.CreateEntity();
            answer.isAnswerQuestion = true;
            answer.isDestroying = true;

            LogAnsweredQuestion(isCorrectAnswer);
        }

        /// <summary>
        /// Maps the pointer position on the lane view to battlefield units and reports it as a
        /// hover for the given card slot and lane number.
        /// </summary>
        public void OnLaneHover(int slotPosition, float lanePosition, ILaneView lane)
        {
            var percentage = GetLanePositionPercentage(lane.GetLength(), fint.CreateFromFloat_Warning(lanePosition));
            _entityFactory.LaneHover(lane.GetNumber(), percentage * _matchSettings.BattlefieldLength, slotPosition);
        }

        public void OnLaneHoverExit()
        {
            _entityFactory.LaneHoverExit();
        }

        /// <summary>
        /// Same conversion as `OnLaneHover`, but it commits the choice through `SelectLane`; the
        /// order of arguments differs from the hover call.
        /// </summary>
        public void OnLaneSelected(int slotPosition, float lanePosition, ILaneView lane)
        {
            var percentage = GetLanePositionPercentage(lane.GetLength(), fint.CreateFromFloat_Warning(lanePosition));
            _entityFactory.SelectLane(lane.GetNumber(), slotPosition, percentage * _matchSettings.BattlefieldLength);
        }

        /// <summary>
        /// Works out to 0.5 + position / laneLength, clamped to [0, 1]; so a position measured from
        /// the lane center maps -L/2 to 0, 0 to 0.5 and +L/2 to 1. For example, length 10 and
        /// position 0 give a distance of 5 and a result of 1 - 0.5 = 0.5.
        /// </summary>
        private fint GetLanePositionPercentage(fint laneLength, fint position)
        {
            var distanceToCenter = (laneLength / fint.two) - position;
            return MathUtils.Clamp(fint.one - distanceToCenter / laneLength, fint.zero, fint.one);
        }

        /// <summary>
        /// Waits 3 seconds before it ends the battle, stores the updated player and chest boards,
        /// and opens the game over screen with names from the matchmaking result.
        /// </summary>
        private void OnEndMatchSuccess(MatchUpdateResult matchUpdateResult, int remainingMatchTime)
        {
            Observable.Timer(TimeSpan.FromSeconds(3)).Subscribe(x =>
            {
                _battleStateMachine.EndBattle();

                var player = matchUpdateResult.Player;

                // The stored player is read before `Store` overwrites it, so the crown count
                // compares the old data with the new; swapping these lines would compare the new
                // player with itself.
                var crownsWon = GetCrownsWon(_playerRepository.Get(), player);

                _playerRepository.Store(player);
                _chestBoardRepository.Store(matchUpdateResult.PlayerChestBoards);
                var matchmakingResult = _findOpponentRepository.GetMatchmakingResult();
                var matchOverInfo = new MatchOverInfo(matchUpdateResult.RatingScore, matchmakingResult.MatchmakingPlayer.Username, matchmakingResult.MatchmakingOpponent.Username,
                    crownsWon,
                    false, remainingMatchTime);

                GetView().MakeTransitionToGameOver(matchOverInfo);

                // Logging runs after `Store`, so the chest check reads the updated crown total.
                LogCrownsWon(crownsWon);
                LogCrownChestWon(crownsWon);
            });
        }

        private void LogCrownsWon(int crownsWon)
        {
            // A match with no crowns gained, or with crowns lost, logs nothing.
            if (crownsWon <= 0) return;
            var userProperties = new Dictionary<string, object>();
            userProperties.Add(UserPropertyName.Crowns.ToString(), crownsWon.ToString());

            _eventLogger.LogEventWithListUserDataEvent(EventName.CrownWon, userProperties);
        }

        private void LogCrownChestWon(int crownsWon)
        {
            var quantityCrowns = _playerRepository.Get().PlayerCrown.QuantityCrowns;

            // A crown chest counts as won only when this match added crowns and the stored total
            // now equals the configured `QuantityCrowns`; for example, with a setting of 10, going
            // from 8 to 10 logs it, but going from 10 to 12 does not.
            if (crownsWon <= 0 || quantityCrowns != _matchSettings.QuantityCrowns) return;
            var userProperties = new Dictionary<string, object>();

            userProperties.Add(UserPropertyName.ChestType.ToString(), "Crown");

            _eventLogger.LogEventWithListUserDataEvent(EventName.ChestWon, userProperties);
        }

        /// <summary>
        /// Positive when crowns were gained, zero when none changed and negative when crowns went
        /// down.
        /// </summary>
        private int GetCrownsWon(Domain.Model.IPlayer playerBeforeUpdate, Domain.Model.IPlayer playerUpdated)
        {
            return playerUpdated.PlayerCrown.QuantityCrowns - playerBeforeUpdate.PlayerCrown.QuantityCrowns;
        }

        /// <summary>
        /// Shared error path for every result request: it ends the battle, clears the matchmaking
        /// data so the next match starts fresh, logs the failure and returns to the main menu.
        /// </summary>
        private void OnEndMatchError(Exception exception)
        {
            _battleStateMachine.EndBattle();
            _findOpponentRepository.Clear();

            DLog.Error("Error while trying to update player rating");
            DLog.Exception(exception);

            GetView().MakeTransitionToMainMenu();
        }

        /// <summary>
        /// Enemy gem changes are ignored; the group matches PlayerGem only, so both components can
        /// be cast to the gem component to read the old and new values.
        /// </summary>
        private void OnGemUpdated(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
        {
            if (entity.isEnemy) return;

            var previousGems = ((Assets.Scripts.Game.Gem.PlayerGemComponent) previousComponent).Value;
            var currentGems = ((Assets.Scripts.Game.Gem.PlayerGemComponent) newComponent).Value;

            OnGemsChanged(previousGems, currentGems);
        }

        public void OnGemsChanged(fint previousGems, fint currentGems)
        {
            ShowGemIncrease(previousGems, currentGems);
            ChangeGems(previousGems, currentGems);
            UpdateAvailableCards(currentGems);
        }

        /// <summary>
        /// Compares whole gem counts, so the increase animation plays only when an integer boundary
        /// is crossed; 2.9 to 3.1 animates, 3.1 to 3.8 does not.
        /// </summary>
        private void ShowGemIncrease(fint previousGems, fint currentGems)
        {
            var previousGemsInt = previousGems.ToInt();
            var currentGemsInt = currentGems.ToInt();

            if (currentGemsInt > previousGemsInt)
            {
                GetView().AnimateGemIncrease();
            }
        }

        private void ChangeGems(fint previousGems, fint currentGems)
        {
            var difference = currentGems - previousGems;
            // The square of the change is at least one only when the absolute change is at least
            // one gem, so no sign check is needed; 2 to 5 gives 9 and animates, 3.4 to 3.9 gives
            // 0.25 and just sets the value.
            var relativeDifference = difference * difference;

            if (relativeDifference >= fint.one)
            {
                GetView().AnimateGemChange(currentGems.ToFloat(), (currentGems > previousGems));
            }
            else
            {
                GetView().SetCurrentGem(currentGems.ToFloat());
            }
        }

        [Obsolete]
        private void UpdateAvailableCards(fint currentGems)
        {
            // Gems are floored, so a card is playable only when its cost fits within whole gems;
            // with 4.7 gems, a cost of 4 is available and a cost of 5 is not.
            var gemsInt = currentGems.Floor().ToInt();
            foreach (var slot in _slotsGroup.GetEntities())
            {
                if (!slot.isEnemy)
                {
                    GetView().SetCardAvailable(slot.slot.Position, slot.slot.Unit.UnitDefinition.Stats.Cost <= gemsInt);
                }
            }
        }

        /// <summary>
        /// Runs each time an entity gains the RemainingTime component and forwards its seconds to
        /// the display.
        /// </summary>
        private void OnTimePassed(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent)
        {
            SetRemainingTime(entity.remainingTime.RemainingSeconds);
        }

        private bool ShouldShowTimeIndicator(int remainingSeconds)
        {
            return !_timerShowed && remainingSeconds < MinTimeToShowTimeIndicator;
        }

        private void LogAnsweredQuestion(bool isCorrectAnswer)
        {
            var userProperties = new Dictionary<string, object>();

            userProperties.Add(UserPropertyName.Question.ToString(), _currentQuestion.Id);
            userProperties.Add(UserPropertyName.CorrectAnswer.ToString(), isCorrectAnswer);

            _eventLogger.LogEventWithListUserDataEvent(EventName.AnsweredQuestion, userProperties);
        }

        private void LogUnitSpawnEvent(string cardCode)
        {
            _eventLogger.LogEventWithUserData(EventName.UnitSpawned, cardCode);
        }

        /// <summary>
        /// Always updates the clock text; the indicator is shown at most once, when the time first
        /// drops below the threshold.
        /// </summary>
        public void SetRemainingTime(int remainingSeconds)
        {
            GetView().SetCurrentTime(remainingSeconds.ToString());

            if (ShouldShowTimeIndicator(remainingSeconds))
            {
                _timerShowed = true;
                GetView().ShowTimeIndicator();
            }
        }


        /// <summary>
        /// `Ended` only stops state notifications, because the result flow runs through
        /// `onBattleEnd`; `None` is treated as a lost battle and triggers the connection error
        /// flow.
        /// </summary>
        public void OnStateChanged(BattleState state)
        {
            switch (state)
            {
                case BattleState.Ended:
                    _battleStateMachine.RemoveListener(this);
                    break;
                // Detaches handlers and stops listening before showing the error, so no more view
                // updates or state callbacks arrive during the 3 second error display.
                case BattleState.None:
                    DetachEvents();
                    _battleStateMachine.RemoveListener(this);
                    HandleBattleError();
                    break;
            }
        }

        /// <summary>
        /// Shows the connection error for 3 seconds, then clears the matchmaking data and returns
        /// to the main menu.
        /// </summary>
        private void HandleBattleError()
        {
            GetView().ShowConnectionError();
            Observable.Timer(TimeSpan.FromSeconds(3)).Subscribe(x =>
            {
                _findOpponentRepository.Clear();
                GetView().HideConnectionError();
                GetView().MakeTransitionToMainMenu();
            });
        }

        /// <summary>
        /// Against a bot, the result is first reported with `EndMatchAgainstBot`, and the match
        /// result is subscribed only inside its success callback; against a human, the result is
        /// subscribed directly. Any failure goes to `OnEndMatchError`.
        /// </summary>
        private void EndMatch(Game.MatchTermination.MatchEndedComponent matchended, MatchmakingResult matchmakingResult)
        {
            var remainingMatchTime = matchended.RemainingMatchTime;
            var matchResultObservable = _matchOverRepository.GetMatchResult(_user, matchmakingResult.MatchId);
            if (!matchmakingResult.MatchmakingOpponent.IsHuman)
            {
                // The emitted status is not inspected; any emission continues to fetch the result.
                _matchOverRepository.EndMatchAgainstBot(_user, matchmakingResult.MatchId, matchended.MatchResult).Subscribe(status =>
                {
                    matchResultObservable.Subscribe(matchUpdateResult => { OnEndMatchSuccess(matchUpdateResult, remainingMatchTime); },
                        OnEndMatchError);
                }, OnEndMatchError);
            }
            else
            {
                matchResultObservable.Subscribe(matchUpdateResult => { OnEndMatchSuccess(matchUpdateResult, remainingMatchTime); },
                    OnEndMatchError);
            }
        }

        /// <summary>
        /// Hides the question area, then splits into training and ranked flows; both read the match
        /// end data from the single MatchEnded entity in the context.
        /// </summary>
        public void onBattleEnd()
        {
            GetView().ShowQuestionContainer(false);

            var matchmakingResult = _findOpponentRepository.GetMatchmakingResult();
            var remainingMatchTime = _context.matchEnded.RemainingMatchTime;
            // Training matches wait 3 seconds and never use the matchmaking result; ranked matches
            // go straight to `EndMatch`, which adds its own 3 second delay on success.
            if (_battleStateMachine.TrainingMode)
            {
                Observable.Timer(TimeSpan.FromSeconds(3)).Subscribe(x =>
                {
                    // Once the tutorial is finished, a training match reports nothing to the
                    // server; it builds an all-zero rating with the local match result and moves
                    // to game over.
                    if (_tutorialManager.HasFinishedTutorial())
                    {
                        var ratingScore = new RatingScore(0, 0, 0, 0, _context.matchEnded.MatchResult);
                        _battleStateMachine.EndBattle();
                        var matchOverInfo = new MatchOverInfo(ratingScore, _user.Username, BotName, 0, true, remainingMatchTime);
                        GetView().MakeTransitionToGameOver(matchOverInfo);
                    }
                    else
                    {
                        // During the tutorial, the result is sent to the server, the returned
                        // player is stored, and the player's Elo rating is used as both rating
                        // values in the game over info.
                        var matchResult = _context.matchEnded.MatchResult;
                        LogTutorialMatchEnd(matchResult);

                        _matchOverRepository.EndMatchTutorial(_user, matchResult)
                            .Subscribe(player =>
                            {
                                _playerRepository.Store(player);
                                var ratingScore = new RatingScore(player.EloRating, 0, player.EloRating, 0, _context.matchEnded.MatchResult);
                                _battleStateMachine.EndBattle();
                                var matchOverInfo = new MatchOverInfo(ratingScore, _user.Username, BotName, 0, true, remainingMatchTime);
                                GetView().MakeTransitionToGameOver(matchOverInfo);
                            }, OnEndMatchError);
                    }
                });
            }
            else
            {
                EndMatch(_context.matchEnded, matchmakingResult);
            }
        }

        private void LogTutorialMatchStart()
        {
            // Only matches played before the tutorial is finished are logged as tutorial matches.
            if (_tutorialManager.HasFinishedTutorial()) return;
            LogTutorialMatch(EventName.TutorialMatchStarted, "Tutorial match {0} started.");
        }

        private void LogTutorialMatchEnd(MatchResult matchResult)
        {
            // Only wins are logged as a tutorial match end.
            if (!matchResult.Equals(MatchResult.Win)) return;
            LogTutorialMatch(EventName.TutorialMatchEnded, "Tutorial match {0} won.");
        }

        private void LogTutorialMatch(EventName eventName, string message)
        {
            // The tutorial step is taken as starting at zero, so one is added to give the match
            // number; step 0 logs "Tutorial match 1 started."
            var tutorialMatchNumber = _tutorialManager.GetTutorialStep() + 1;

            var userProperties = new Dictionary<string, object>();
            userProperties.Add(UserPropertyName.TutorialMatch.ToString(), tutorialMatchNumber);

            _eventLogger.LogEventWithListUserDataEvent(eventName, userProperties);

            DLog.InfoFormat(message, tutorialMatchNumber);
        }
    }
}
