/*
 * Drives the in-battle UI as the passive view for a BattlePresenter that Start builds from the
 * application component's services. Start creates four card views under the hand and wires their
 * drag and drop callbacks and the answer button clicks into the presenter. It then attaches itself
 * and starts the presenter, which from then on calls the public methods to set gems, cards,
 * questions and timers. Most animations are DOTween sequences whose completion callbacks report
 * back to the presenter. Leaving the battle detaches the presenter before the screen closes.
 */
using System;
using Assets.Scripts.Data.Log.Amplitude;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Game.Battle.Logic;
using Assets.Scripts.Game.Factory;
using DG.Tweening;
using Domain.Model;
using Assets.Scripts.Localization;
using Garvotor.Tutorial;
using Game.Lane;
using Injection.Components;
using Sound;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using Debug = UnityEngine.Debug;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Ui.Screens.Base;
using Assets.Scripts.Ui.Widgets;
using Ui.Screens.BattleTutorial;
using Utils.Subscriber;

namespace Ui.Screens.Battle
{
    public class BattleScreen : BaseUIScreen<IBattleView>, IBattleView, BaseViewContract
    {
        /// <summary>
        /// Name given to each wrapper object that CreateCards creates around a card.
        /// </summary>
        private const string CardsContainerName = "CardContainer";
        /// <summary>
        /// Fixed number of card slots; CreateCards and DisableAllCards both loop up to this value,
        /// so it must match the size of Cards.
        /// </summary>
        private const int TotalCards = 4;

        public GameObject QuestionContainer;
        public Text QuestionText;
        public Text QuestionResultText;
        public Text Time;

        public Slider GemsBar;

        public RectTransform QuestionDelayContainer;
        public Image QuestionDelayFill;

        public RectTransform GemTextContainer;
        public Text GemText;

        public RectTransform EnergyEarningContainer;
        public Text EnergyEarningText;
        public Image EnergyEarningIcon;

        public ParticleSystem GemPositiveChangeParticleEffect;
        public ParticleSystem GemNegativeChangeParticleEffect;
        public ParticleSystem GemFillingEffect;

        /// <summary>
        /// Filled by CreateCards and indexed by slot position; the slotPosition handed to
        /// OnDragCard and OnCardDropped is each card's SlotPosition and indexes this array.
        /// </summary>
        [HideInInspector] public BattleCardView[] Cards;
        public AnswerButtonView[] AnswerButtons;

        private BattlePresenter _battlePresenter;

        public GameObject CardPrefab;
        public GameObject Hand;
        private GameObject _healthCanvasContainer;

        private float _elapsedTime;

        private BattleTutorialScreen _tutorialScreen;

        /// <summary>
        /// True while a gem bar tween from AnimateGemChange runs; SetCurrentGem skips its direct
        /// updates then so they don't fight the tween.
        /// </summary>
        private bool _isGemBarTweening;

        private ISoundManager _soundFxManager;
        private ISoundManager _musicManager;

        private Assets.Scripts.Utils.CheatCodesInfo _cheatCodes;

        private ILocalizationManager _localizationManager;

        /// <summary>
        /// Localized result labels, read once at the end of Start and reused by
        /// ShowQuestionResultPopUp.
        /// </summary>
        private string _correct;
        private string _incorrect;
        private const string CorrectKey = "TID_answers_correct";
        private const string IncorrectKey = "TID_answers_incorrect";
        /// <summary>
        /// Set once Update has closed the versus screen, so the close and the song start happen
        /// only once.
        /// </summary>
        private bool _versusScreenClosed;

        private void Start()
        {
            // Cards are created before the presenter is attached, because the view methods the
            // presenter calls index Cards directly.
            base.Start();

            CreateCards();
            // Question text and answer buttons start hidden until the presenter shows them.
            ShowQuestion(false);
            ShowAnswerButtons(false);

            IApplicationComponent applicationComponent = ApplicationContext.Get().GetApplicationComponent();
            var settingsRepository = applicationComponent.GetSettingRepository();
            var questionRepository = applicationComponent.GetQuestionRepository();
            var userRepository = applicationComponent.GetUserRepository();
            var entityFactory = applicationComponent.GetEntityFactory();
            var matchOverRepository = applicationComponent.GetMatchOverRepository();
            var amplitudeLogger = applicationComponent.GetAmplitudeEventLogger();
            var playerRepository = applicationComponent.GetPlayerRepository();
            var battleStateMachine = applicationComponent.GetBattleStateMachine();
            var findOpponentRepository = applicationComponent.GetFindOpponentRepository();
            var chestBoardRepository = applicationComponent.GetChestBoardRepository();
            var tutorialManager = applicationComponent.GetTutorialManager();

            _localizationManager = applicationComponent.GetLocalizationManager();

            _soundFxManager = applicationComponent.GetSoundFxManager();

            _musicManager = applicationComponent.GetMusicManager();

            // The presenter gets the current user taken from the repository at this point, not the
            // user repository itself.
            _battlePresenter = new BattlePresenter(settingsRepository, playerRepository, questionRepository, userRepository.Get(), entityFactory,
                matchOverRepository, amplitudeLogger, battleStateMachine, findOpponentRepository, Contexts.sharedInstance.game, chestBoardRepository, tutorialManager);

            for (var ansIndex = 0; ansIndex < AnswerButtons.Length; ansIndex++)
            {
                // Copy of the loop variable: a C# for loop shares one variable across iterations,
                // so capturing ansIndex directly would give every listener the value
                // AnswerButtons.Length.
                var index = ansIndex;
                AnswerButtons[ansIndex].onClick.AddListener(() => OnAnswerButtonClicked(index));
            }

            _tutorialScreen = gameObject.GetComponent<BattleTutorialScreen>();

            // Attach comes before OnViewStart so the presenter has a view to call into when it
            // starts.
            _battlePresenter.AttachView(this);
            _battlePresenter.OnViewStart();

            // The gem change effects stay stopped except while a gem bar tween runs.
            GemPositiveChangeParticleEffect.Stop();
            GemNegativeChangeParticleEffect.Stop();

            // The menu song stops here; the gameplay song starts in Update once the versus screen
            // closes.
            _musicManager.StopBySoundId(SoundsId.MenuSong);

            _correct = _localizationManager.GetText(CorrectKey);
            _incorrect = _localizationManager.GetText(IncorrectKey);
        }

        /// <summary>
        /// Counts time from the first frame; once 3 seconds have passed it closes the versus screen
        /// and starts the gameplay song, then never does so again. The timer runs whether or not
        /// ShowVersusScreen was called.
        /// </summary>
        public void Update()
        {
            _elapsedTime += UnityEngine.Time.deltaTime;

            if (_versusScreenClosed || !(_elapsedTime >= 3f))
            {
                return;
            }
            _versusScreenClosed = true;
            UiManager.CloseScreen("VersusScreen");
            _musicManager.Play(SoundsId.GameplaySong, SoundActions.IgnoreIfPlaying);
        }

        /// <summary>
        /// Builds TotalCards card views: each prefab clone is wrapped in a new empty GameObject
        /// with a RectTransform, and that wrapper is placed under Hand.
        /// </summary>
        private void CreateCards()
        {
            Cards = new BattleCardView[TotalCards];
            for (var i = 0; i < TotalCards; i++)
            {
                Transform parentGameObject = Hand.transform;

                var newGameObject = new GameObject(CardsContainerName);
                newGameObject.AddComponent<RectTransform>();

                GameObject cardClone = Instantiate(CardPrefab);

                // Assigning transform.parent keeps the world transform, so the wrapper's local
                // scale is reset to one afterwards to size it relative to the hand.
                cardClone.transform.parent = newGameObject.transform;
                newGameObject.transform.parent = parentGameObject;
                newGameObject.transform.localScale = Vector3.one;

                Cards[i] = cardClone.GetComponent<BattleCardView>();

                Cards[i].OnDragCard += OnDragCard;
                Cards[i].OnCardDropped += OnCardDropped;

                // SlotPosition equals the card's index in Cards; the drag and drop callbacks hand
                // it back as slotPosition.
                Cards[i].SlotPosition = i;
            }
        }

        public void ShowRemainingTime(bool show)
        {
            Time.gameObject.SetActive(show);
        }

        public void SetCurrentTime(string time)
        {
            Time.text = time;
        }

        /// <summary>
        /// Pulses the gem counter: it scales to 1.25 over 0.2s and, with two yoyo loops, back to
        /// its start scale, taking 0.4s in total.
        /// </summary>
        public void AnimateGemIncrease()
        {
            GemTextContainer.DOScale(1.25f, 0.2f).SetLoops(2, LoopType.Yoyo);
        }

        /// <summary>
        /// Tweens the gem bar to currentGems over 0.2s, playing the positive or negative particle
        /// effect while it moves; the counter text jumps to the new floored value at once rather
        /// than following the bar.
        /// </summary>
        public void AnimateGemChange(float currentGems, bool isPositive)
        {
            ParticleSystem effect = isPositive ? GemPositiveChangeParticleEffect : GemNegativeChangeParticleEffect;

            GemsBar.DOValue(currentGems, 0.2f)
                .OnStart(() => OnGemChangeAnimationStart(effect))
                .OnComplete(() => OnGemChangeAnimationEnd(effect));

            ShowGemAmount(currentGems);
        }

        /// <summary>
        /// The steady filling effect is stopped and cleared while the change effect plays, then
        /// resumed in OnGemChangeAnimationEnd.
        /// </summary>
        private void OnGemChangeAnimationStart(ParticleSystem effect)
        {
            _isGemBarTweening = true;
            effect.Play();
            GemFillingEffect.Stop();
            GemFillingEffect.Clear();
        }

        private void OnGemChangeAnimationEnd(ParticleSystem effect)
        {
            _isGemBarTweening = false;
            effect.Stop();
            GemFillingEffect.Play();
        }

        /// <summary>
        /// Direct setter that is ignored during a change tween, so the bar follows the tween to its
        /// target; later calls resume the direct updates.
        /// </summary>
        public void SetCurrentGem(float currentGems)
        {
            if (_isGemBarTweening)
            {
                return;
            }

            GemsBar.value = currentGems;
            ShowGemAmount(currentGems);
        }

        /// <summary>
        /// Floors before converting, e.g. 7.9 shows as 7 and -0.5 as -1.
        /// </summary>
        private void ShowGemAmount(float gems)
        {
            GemText.text = ((int)Mathf.Floor(gems)).ToString();
        }

        public void SetMaxGems(float maxGems)
        {
            GemsBar.maxValue = maxGems;
        }

        /// <summary>
        /// Called while a card is dragged; it passes the hit's depth along the lane (the local z of
        /// the hit point) to the presenter and reports whether the pointer is over a lane. The
        /// hover sound plays on every call over a lane.
        /// </summary>
        private bool OnDragCard(int slotPosition, Vector2 dragPosition)
        {
            RaycastHit hit;

            bool isLane = IsLaneAt(dragPosition, out hit);
            if (isLane)
            {
                var laneView = hit.collider.GetComponent<LaneView>();
                _battlePresenter.OnLaneHover(slotPosition,
                    laneView.transform.InverseTransformPoint(hit.point).z, laneView);

                _soundFxManager.Play(SoundsId.OnLane);
            }
            else
            {
                _battlePresenter.OnLaneHoverExit();
            }

            return isLane;
        }

        /// <summary>
        /// On a lane, the drop goes to the presenter with the same local z used for hover;
        /// otherwise the card returns to its slot visible (hide false) and the cancel sound plays.
        /// </summary>
        private bool OnCardDropped(int slotPosition, Vector2 dragPosition)
        {
            RaycastHit hit;

            bool isLane = IsLaneAt(dragPosition, out hit);
            if (isLane)
            {
                var laneView = hit.collider.GetComponent<LaneView>();
                _battlePresenter.OnLaneSelected(slotPosition,
                    laneView.transform.InverseTransformPoint(hit.point).z, laneView);

                _soundFxManager.Play(SoundsId.CardDropAccepted, SoundActions.Overlap);
            }
            else
            {
                Cards[slotPosition].ReturnCard(false);

                _soundFxManager.Play(SoundsId.CardDropCanceled, SoundActions.Overlap);
            }

            return isLane;
        }

        /// <summary>
        /// Casts a ray from the main camera through the screen point, up to 100 units; a hit counts
        /// only if its collider has a LaneView, so another collider in front blocks lane detection.
        /// </summary>
        private bool IsLaneAt(Vector2 screenPosition, out RaycastHit hit)
        {
            var ray = Camera.main.ScreenPointToRay(screenPosition);

            // Draws the ray in the editor Scene view only.
            Debug.DrawRay(ray.origin, ray.direction * 10000f, Color.yellow);

            var isLane = Physics.Raycast(ray, out hit, 100f);
            return isLane && hit.collider.GetComponent<LaneView>() != null;
        }

        public void UpdateCardSlotCoolDown(int slotPosition, float ratio)
        {
            Cards[slotPosition].UpdateCardUnitCoolDown(ratio);
        }

        public void ReturnCard(int slotPosition, bool hide)
        {
            Cards[slotPosition].ReturnCard(hide);
        }

        public void DoCardInAnimation(int slotPosition)
        {
            Cards[slotPosition].DoInAnimation();
            _soundFxManager.Play(SoundsId.CardReady);
        }

        public void SetUnit(int slotPosition, IUnit unit)
        {
            var cardView = Cards[slotPosition];
            cardView.SetCard(unit.UnitDefinition);
        }

        public void SetCardAvailable(int slotPosition, bool available)
        {
            // Unlike the other slot methods, this one ignores slot positions at or past
            // Cards.Length instead of throwing.
            if (slotPosition < Cards.Length)
            {
                var cardView = Cards[slotPosition];
                cardView.SetAvailable(available);
            }
        }

        public void DisableAllCards()
        {
            for (var i = 0; i < TotalCards; i++)
            {
                Cards[i].SetAvailable(false);
            }
        }

        public void ShowVersusScreen()
        {
            UiManager.ShowScreen("VersusScreen");
            _musicManager.Play(SoundsId.VersusFanfare);
        }

        public void ShowTutorialScreen()
        {
            _tutorialScreen.enabled = true;
        }

        public void SetQuestionText(string question)
        {
            QuestionText.text = question;
        }

        /// <summary>
        /// Fills only as many buttons as both arrays allow; e.g. 3 answers on 4 buttons leaves the
        /// fourth button's text unchanged.
        /// </summary>
        public void SetAnswers(string[] answers)
        {
            for (int i = 0; i < Math.Min(answers.Length, AnswerButtons.Length); ++i)
            {
                AnswerButtons[i].SetAnswer(answers[i]);
            }
        }

        public void ShowQuestionContainer(bool show)
        {
            QuestionContainer.SetActive(show);
        }

        public void ShowQuestion(bool show)
        {
            QuestionText.gameObject.SetActive(show);
        }

        public void ClearQuestionResult()
        {
            QuestionResultText.gameObject.SetActive(false);
            foreach (AnswerButtonView answerButton in AnswerButtons)
            {
                answerButton.ClearAnswerColor();
            }
        }

        /// <summary>
        /// Marks the chosen button as right or wrong and shows the localized result label;
        /// answerIndex must be a valid button index.
        /// </summary>
        public void ShowQuestionResult(int answerIndex, bool answeredCorrectly)
        {
            QuestionResultText.gameObject.SetActive(true);
            AnswerButtons[answerIndex].SetCorrectAnswer(answeredCorrectly);
            ShowQuestionResultPopUp(answeredCorrectly);
        }

        private void ShowQuestionResultPopUp(bool answeredCorrectly)
        {
            if (answeredCorrectly)
            {
                QuestionResultText.text = _correct;
                QuestionResultText.color = Colors.CorrectAnswer;
                _soundFxManager.Play(SoundsId.RightAnswer);
            }
            else
            {
                QuestionResultText.text = _incorrect;
                QuestionResultText.color = Colors.IncorrectAnswer;
                _soundFxManager.Play(SoundsId.WrongAnswer);
            }
        }

        /// <summary>
        /// Adding Color.black raises alpha by 1, so the text is at least fully opaque before the
        /// fade, which uses From() to run from 0 up to that alpha. The text starts 150 units up and
        /// drops to y 0 over 0.6s while it fades in, then the presenter is told the question is in.
        /// </summary>
        public void AnimateQuestionIn()
        {
            QuestionText.color += Color.black;
            QuestionText.rectTransform.localScale = Vector3.one;
            QuestionText.rectTransform.anchoredPosition = new Vector2(0, 150);

            Sequence sequence = DOTween.Sequence();

            sequence.Append(QuestionText.rectTransform.DOAnchorPosY(0f, 0.6f).SetEase(Ease.OutQuad));
            sequence.Insert(0, QuestionText.DOFade(0, 0.6f).From());

            sequence.OnComplete(_battlePresenter.QuestionInAnimationFinished);
        }

        /// <summary>
        /// Each button starts 1000 units to the right and slides to x 0 over 0.4s while fading in,
        /// staggered by 0.2s per index, then scales to 1 over 0.2s. With four buttons the last
        /// starts at 0.6s and the sequence ends at 1.2s. Buttons without a RectTransform get no
        /// tweens.
        /// </summary>
        public void AnimateAnswerButtonsIn(int correctAnswerIndex)
        {
            Sequence sequence = DOTween.Sequence();

            for (var index = 0; index < AnswerButtons.Length; index++)
            {
                AnswerButtonView answerButton = AnswerButtons[index];

                float targetScale = 1f;

                if (answerButton.RectTransform != null)
                {
                    RectTransform answerButtonRectTransform = answerButton.RectTransform;

                    answerButtonRectTransform.anchoredPosition =
                        new Vector2(1000f, answerButtonRectTransform.anchoredPosition.y);

                    float delay = index * 0.2f;
                    sequence.Insert(delay, answerButtonRectTransform.DOAnchorPosX(0f, 0.4f)).SetEase(Ease.OutQuad);
                    sequence.Insert(delay, answerButton.image.DOFade(0, 0.4f).From());
                    sequence.Insert(delay + 0.4f, answerButtonRectTransform.DOScale(targetScale, 0.2f));
                }

                // The completion callback is registered once, on the last iteration, and fires
                // when the whole sequence ends; with no buttons it is never registered.
                if (index == AnswerButtons.Length - 1)
                {
                    sequence.OnComplete(() => _battlePresenter.AnswersInAnimationFinished());
                }
            }
            _soundFxManager.Play(SoundsId.AnswersAppears);
        }

        /// <summary>
        /// Question and result text fade out over 0.4s from the start. Button i slides to x -1000
        /// and fades out from (i+1)*0.2s, e.g. the fourth button from 0.8s to 1.2s, after which the
        /// presenter is notified.
        /// </summary>
        public void AnimateQuestionOut()
        {
            Sequence sequence = DOTween.Sequence();
            sequence.Insert(0f, QuestionText.DOFade(0f, 0.4f).SetEase(Ease.InBack));
            sequence.Insert(0f, QuestionResultText.DOFade(0f, 0.4f).SetEase(Ease.InBack));
            for (var i = 0; i < AnswerButtons.Length; i++)
            {
                var delay = (i + 1) * 0.2f;
                AnswerButtonView answerButton = AnswerButtons[i];
                // Alpha is pushed to at least fully opaque so each fade starts from a visible
                // button.
                answerButton.image.color += Color.black;
                sequence.Insert(delay,
                        AnswerButtons[i].RectTransform.DOAnchorPosX(-1000, 0.4f).SetEase(Ease.InQuad));
                sequence.Insert(delay, answerButton.image.DOFade(0f, 0.4f));
            }
            sequence.OnComplete(() => _battlePresenter.QuestionOutAnimationFinished());
        }

        /// <summary>
        /// The indicator pops in from zero scale over 0.25s while the fill grows linearly from 0 to
        /// 1 over delayTime seconds; when the fill completes, the presenter is told the delay is
        /// over.
        /// </summary>
        public void ShowQuestionDelay(float delayTime)
        {
            QuestionDelayContainer.gameObject.SetActive(true);
            QuestionDelayFill.fillAmount = 0;

            QuestionDelayContainer.localScale = Vector2.zero;
            QuestionDelayContainer.DOScale(1f, 0.25f);
            QuestionDelayFill.DOFillAmount(1f, delayTime).SetEase(Ease.Linear).OnComplete(_battlePresenter.QuestionDelayFinished);
        }

        public void HideQuestionDelay()
        {
            // Scale is set to one and then shrunk to zero over 0.25s; the container is deactivated
            // only when the shrink completes.
            QuestionDelayContainer.localScale = Vector2.one;
            QuestionDelayContainer.DOScale(0.0f, 0.25f).OnComplete(() => QuestionDelayContainer.gameObject.SetActive(false));
        }

        public void ShowAnswerButtons(bool show)
        {
            foreach (AnswerButtonView answerButton in AnswerButtons)
            {
                answerButton.Show(show);
            }
        }

        public void MakeTransitionToGameOver(MatchOverInfo result)
        {
            // The presenter is detached first so it stops calling into this view before the match
            // over screen takes the result and this screen closes.
            _battlePresenter.DetachView();

            UiManager.ShowScreen<MatchOverInfo>("MatchOverScreen", result);
            CloseUI();
        }

        public void ShowConnectionError()
        {
            UiManager.ShowScreen("BattleErrorScreen");
        }

        public void HideConnectionError()
        {
            UiManager.CloseScreen("BattleErrorScreen");
        }

        public void ShowEnergyEarning(int energy)
        {
            // Shows "+energy" rising from the container's origin to y 150 over 0.4s, then fades
            // text and icon over the next 0.4s. Alpha is raised first so repeated calls start
            // visible. The container stays active until HideEnergyEarning.
            var sequence = DOTween.Sequence();

            EnergyEarningContainer.gameObject.SetActive(true);
            EnergyEarningText.text = $"+{energy}";

            EnergyEarningContainer.anchoredPosition = Vector2.zero;

            EnergyEarningText.color += Color.black;
            EnergyEarningIcon.color += Color.black;

            sequence.Append(EnergyEarningContainer.DOAnchorPosY(150f, 0.4f).SetEase(Ease.OutBack));
            sequence.Insert(0.4f, EnergyEarningText.DOFade(0, 0.4f));
            sequence.Insert(0.4f, EnergyEarningIcon.DOFade(0, 0.4f));
        }

        public void HideEnergyEarning()
        {
            EnergyEarningContainer.gameObject.SetActive(false);
        }

        public void MakeTransitionToMainMenu()
        {
            // Detaches the presenter, then restores the main menu background, main screen, dock
            // and top bar before closing this screen.
            _battlePresenter.DetachView();

            UiManager.ShowBackground();
            UiManager.ShowScreen("MainScreen");
            UiManager.ShowDock();
            UiManager.ShowTopBar();
            CloseUI();
        }

        private void OnAnswerButtonClicked(int index)
        {
            _battlePresenter.AnswerQuestion(index);
        }

        public void AnimateQuestionResult()
        {
            // The result text bounces up from zero scale over 0.5s while the question dims to half
            // alpha within the first 0.125s; the presenter is told when the sequence ends.
            var sequence = DOTween.Sequence();
            sequence.Append(QuestionResultText.rectTransform.DOScale(0.0f, 0.5f).From().SetEase(Ease.OutBounce));
            sequence.Insert(0.0f, QuestionText.DOFade(0.5f, 0.125f));
            sequence.OnComplete(() => _battlePresenter.QuestionResultAnimationFinished());
        }

        public void ShowTimeIndicator()
        {
            // Slides the time label to y 0 over 1s; no callback is registered.
            var sequence = DOTween.Sequence();
            sequence.Append(Time.rectTransform.DOAnchorPosY(0, 1f).SetEase(Ease.InOutCubic));
        }
        /// <summary>
        /// Explicit BaseViewContract implementation that forwards to the inherited GetUiResolution.
        /// </summary>
        IRxHttpResolution BaseViewContract.GetUiResolution()
        {
            return GetUiResolution();
        }
    }
}
