/*
 * Unity screen shown after a match. Start builds a MatchOverPresenter and feeds it the
 * MatchOverInfo stored earlier by SetData. The screen then shows whatever the presenter asks for:
 * names, ratings and heroes, result colors, music and tutorial hints. Tutorial hints share one
 * billboard, created on first use, and the UI highlight view. While a hint is up, this screen is
 * blocked and the next click on it clears the hint. Both Close and Done return to the main screen
 * through the presenter.
 */
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Localization;
using Assets.Scripts.Tutorial;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Ui.Screens.Base;
using Assets.Scripts.Ui.Widgets;
using Assets.Scripts.Ui.Widgets.Tutorial;
using Domain.Model;
using Garvotor.Tutorial;
using Garvotor.UI;
using Injection.Components;
using Sound;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Utils.Subscriber;

namespace Ui.Screens.MatchOver
{
    public class MatchOverScreen : BaseUIScreen<IMatchOverView>, IMatchOverView, IDataSettableUIScreen<MatchOverInfo>, IPointerClickHandler, BaseViewContract
    {
        private const string WinTutorialCrownKey = "tuto_06";
        private const string WinForRealKey = "tuto_07";
        private const string FirstDefeatKey = "tuto_08";

        public UIGradient Background;
        public Text ResultTitle;
        public PlayerMatchOverView PlayerMatchOverView;
        public PlayerMatchOverView OpponentMatchOverView;
        public Button CloseButton, DoneButton;
        public MainCrownChestProgressView CrownChestProgressView;
        public GameObject TutorialHolderDown, TutorialHolderMiddle;
        public Gradient WinBackgroundGradient;
        public Gradient DrawBackgroundGradient;
        public Gradient LoseBackgroundGradient;
        public GameObject PlayerMedalsHolder;
        public GameObject OpponentMedalsHolder;

        private MatchOverPresenter _matchOverPresenter;
        private BillboardHint _billboardHint;
        private BillboardHintFactory _billboardHintFactory;
        private UIHighlightView _uiHighlightView;
        private MatchOverInfo _data;
        private bool _showingTutorial;
        private ISoundManager _soundFxManager;
        private ISoundManager _musicManager;

        /// <summary>
        /// SetData must run before Start, because Start passes _data straight to SetMatchOverInfo,
        /// which reads info.Score and would throw on null.
        /// </summary>
        public void Start()
        {
            base.Start();
            var application = ApplicationContext.Get().GetApplicationComponent();
            var eventLogger = application.GetAmplitudeEventLogger();
            var tutorialManager = application.GetTutorialManager();
            var playerUnitCollectionRepository = application.GetPlayerUnitCollectionRepository();
            var playerRepository = application.GetPlayerRepository();
            var matchSetting = application.GetSettingRepository().GetMatchSettings();
            var findOpponentRepository = application.GetFindOpponentRepository();
            _soundFxManager = application.GetSoundFxManager();
            _musicManager = application.GetMusicManager();
            _uiHighlightView = application.GetUIHighlightView();
            _billboardHintFactory = new BillboardHintFactory();
            
            _matchOverPresenter = new MatchOverPresenter(eventLogger, tutorialManager, playerUnitCollectionRepository, matchSetting, playerRepository, findOpponentRepository);
            _matchOverPresenter.AttachView(this);
            
            // Each of the two buttons gets two listeners, so a press both returns to the arena and
            // plays the accept sound.
            CloseButton.onClick.AddListener(OnReturnToArenaPressed);
            DoneButton.onClick.AddListener(OnReturnToArenaPressed);

            CloseButton.onClick.AddListener(OnCommonButtonPressed);
            DoneButton.onClick.AddListener(OnCommonButtonPressed);

            _matchOverPresenter.SetMatchOverInfo(_data);
        }

        private void OnCommonButtonPressed()
        {
            _soundFxManager.Play(SoundsId.UiAccept);
        }

        public void SetData(MatchOverInfo data)
        {
            _data = data;
        }

        private void OnReturnToArenaPressed()
        {
            _matchOverPresenter.GoBackToMainScreen();
        }

        /// <summary>
        /// Shows the background, dock and top bar along with the main screen, then closes this
        /// screen.
        /// </summary>
        public void MakeTransitionToMainScreen()
        {
            UiManager.ShowBackground();
            UiManager.ShowScreen("MainScreen");
            UiManager.ShowDock();
            UiManager.ShowTopBar();
            CloseUI();
        }

        public void SetPlayerNames(string playerName, string opponentName)
        {
            PlayerMatchOverView.SetName(playerName);
            OpponentMatchOverView.SetName(opponentName);
        }

        public void SetPlayerRatings(int playerRating, int opponentRating)
        {
            PlayerMatchOverView.SetRating(playerRating);
            OpponentMatchOverView.SetRating(opponentRating);
        }

        /// <summary>
        /// Ratings are hidden by switching off each side's medals holder.
        /// </summary>
        public void HidePlayerRatings()
        {
            PlayerMatchOverView.ShowRating(false);
            OpponentMatchOverView.ShowRating(false);
        }

        public void SetPlayerHero(string heroName, bool hasWon)
        {
            PlayerMatchOverView.SetHero(heroName, hasWon);
        }

        public void SetOpponentHero(string heroName, bool hasWon)
        {
            OpponentMatchOverView.SetHero(heroName, hasWon);
        }

        public void ShowPlayerRatingDifference(bool show)
        {
            PlayerMatchOverView.ShowRatingDifference(show);
        }

        public void ShowOpponentRatingDifference(bool show)
        {
            OpponentMatchOverView.ShowRatingDifference(show);
        }

        /// <summary>
        /// Win and lose stop the gameplay song and play a result sound. A draw only changes the
        /// title and gradient and leaves the music as it is.
        /// </summary>
        public void ShowWin()
        {
            SetResultLocalization("win");
            Background.EffectGradient = WinBackgroundGradient;
            _musicManager.StopBySoundId(SoundsId.GameplaySong);
            _musicManager.Play(SoundsId.UiWin);
        }

        public void ShowLose()
        {
            SetResultLocalization("lose");
            Background.EffectGradient = LoseBackgroundGradient;
            _musicManager.StopBySoundId(SoundsId.GameplaySong);
            _musicManager.Play(SoundsId.UiLose);
        }

        public void ShowDraw()
        {
            SetResultLocalization("draw");
            Background.EffectGradient = DrawBackgroundGradient;
        }

        /// <summary>
        /// The title is a template label: the result word is passed as its "result" parameter, and
        /// the label is refreshed.
        /// </summary>
        private void SetResultLocalization(string result)
        {
            var parameters = new Dictionary<string, object>();
            parameters["result"] = result;
            LocalizationHelper.RefreshTemplateLabel(ResultTitle.GetComponent<LabelLocalization>(), parameters);
        }

        public void SetPlayerRatingDifferences(string playerRatingDifference, string opponentRatingDifference)
        {
            PlayerMatchOverView.SetRatingDifference(playerRatingDifference);
            OpponentMatchOverView.SetRatingDifference(opponentRatingDifference);
        }

        /// <summary>
        /// The presenter calls this only when ratings are shown, passing true when crowns were won.
        /// </summary>
        public void SetNewCrownsWon(bool showNewChestAvailableWhenFull)
        {
            CrownChestProgressView.SetShowNewChestAvailableWhenFull(showNewChestAvailableWhenFull);
        }

        /// <summary>
        /// The billboard is created only once, under whichever holder the first hint asks for.
        /// Later hints reuse it there and change only its text key and expression.
        /// </summary>
        public void ShowWinTutorialCrownHint()
        {
            if (_billboardHint == null)
            {
                LoadBillboardHint(TutorialHolderMiddle);
            }

            _billboardHint.SetBillboardInfo(new BillBoardInfo(WinTutorialCrownKey, BillBoardExpression.Rocky6));
            // Highlights the middle holder, the billboard itself and the crown chest progress
            // widget.
            HighlightElements(TutorialHolderMiddle, _billboardHint.gameObject, CrownChestProgressView.gameObject);
        }

        public void ShowWinForRealHint()
        {
            if (_billboardHint == null)
            {
                LoadBillboardHint(TutorialHolderDown);
            }

            _billboardHint.SetBillboardInfo(new BillBoardInfo(WinForRealKey, BillBoardExpression.Rocky4));
            HighlightElements(TutorialHolderDown, PlayerMatchOverView.gameObject);
        }

        public void ShowDefeatHint()
        {
            if (_billboardHint == null)
            {
                LoadBillboardHint(TutorialHolderDown);
            }

            _billboardHint.SetBillboardInfo(new BillBoardInfo(FirstDefeatKey, BillBoardExpression.Rocky3));
            // The defeat hint highlights the player panel and the opponent medals holder.
            HighlightElements(TutorialHolderDown, PlayerMatchOverView.gameObject, OpponentMedalsHolder);
        }

        /// <summary>
        /// Highlights the given objects, blocks this screen's own game object and marks a tutorial
        /// as showing, so the next click can dismiss it.
        /// </summary>
        private void HighlightElements(params GameObject[] gameObjectsToHighlight)
        {
            _uiHighlightView
                .SetUIElements(gameObjectsToHighlight)
                .HighlightElements();
            _uiHighlightView.BlockUIElements(gameObject);
            _showingTutorial = true;
        }

        private void LoadBillboardHint(GameObject holder)
        {
            _billboardHint = _billboardHintFactory.create(holder.transform);
        }

        /// <summary>
        /// Clicks do nothing unless a hint is showing. The first click turns off both holders,
        /// unblocks all elements, hides the highlights and clears the flag, so later clicks do
        /// nothing.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (_showingTutorial)
            {
                _showingTutorial = false;
                TutorialHolderDown.SetActive(false);
                TutorialHolderMiddle.SetActive(false);
                _uiHighlightView.UnblockAllUIElements();
                _uiHighlightView.HideHighlights();
            }
        }
    }
}
