/*
 * Unity view for the player level-up dialog. SetData only stores the info, and Start later builds
 * the presenter and hands it that info, so the data must be set before Start runs. Start also
 * wires the close button to the presenter and a click sound, and it swaps the menu song for the
 * level-up music, which CloseDialog restores. While the tutorial hint is shown, the rest of the UI
 * is blocked and a few elements are highlighted until a click on this object dismisses it.
 */
using Assets.Scripts.Ui.Screens.Base;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;
using Garvotor.Tutorial;
using Assets.Scripts.Tutorial;
using Assets.Scripts.Ui.Widgets.Tutorial;
using Domain.Service;
using Injection.Components;
using Sound;
using Ui.Utils;

namespace Ui.Screens.PlayerLevelUp
{
    public class PlayerLevelUpScreen : BaseUIScreen<IPlayerLevelUpView>, IPlayerLevelUpView, IDataSettableUIScreen<Domain.Model.PlayerLevelUpInfo>, IPointerClickHandler
    {
        private const string LevelUpAnimationName = "LevelUp";
        /// <summary>
        /// Key passed with the billboard hint that ShowLevelUpHint creates.
        /// </summary>
        private const string LevelUpTutorialKey = "tuto_13";
        public Text Level;
        public Text Experience;
        public Text Health;
        public Text AddedHealth;

        public Image ExperienceBarFill;
        public Image ExperienceBarBackground;

        public Button CloseButton;
        public Transform HeroHolder;
        public GameObject TutorialHolder;
        public GameObject CharacterHolder;
        
        private PlayerLevelUpPresenter _presenter;
        private BillboardHintFactory _billboardHintFactory;
        private UIHighlightView _uiHighlightView;
        private readonly ModelLoader _playerModelHolder = new HeroModelLoader();
        /// <summary>
        /// Set by ShowLevelUpHint; OnPointerClick tears the hint down only while it is true, so
        /// later clicks do nothing.
        /// </summary>
        private bool _showingTutorial;
        private Domain.Model.PlayerLevelUpInfo _playerLevelUpInfo;
        private ISoundManager _soundFxManager;
        private ISoundManager _musicManager;

        public void Start()
        {
            base.Start();

            var eventLogger = GetEventLogger();
            var appComponent = ApplicationContext.Get().GetApplicationComponent();
            var tutorialManager = appComponent.GetTutorialManager();
            _billboardHintFactory = new BillboardHintFactory();
            _uiHighlightView = appComponent.GetUIHighlightView();
            _soundFxManager = appComponent.GetSoundFxManager();
            _musicManager = appComponent.GetMusicManager();

            _presenter = new PlayerLevelUpPresenter(eventLogger, tutorialManager);
            _presenter.AttachView(this);
            // Passes whatever SetData stored; if SetData has not run yet, this is null.
            _presenter.SetPlayerLevelUpInfo(_playerLevelUpInfo);

            CloseButton.onClick.AddListener(_presenter.CloseButtonClicked);
            CloseButton.onClick.AddListener(OnCommonButtonPressed);

            _musicManager.StopBySoundId(SoundsId.MenuSong);
            _musicManager.Play(SoundsId.PlayerLevelUp);
        }

        private void OnCommonButtonPressed()
        {
            _soundFxManager.Play(SoundsId.UiPressButton);
        }

        public void SetData(Domain.Model.PlayerLevelUpInfo playerLevelUpInfo)
        {
            _playerLevelUpInfo = playerLevelUpInfo;
        }

        public void SetLevel(int level)
        {
            var replaceableParameters = new System.Collections.Generic.Dictionary<string, object>();
            replaceableParameters["level"] = level.ToString();
            // The level fills the level placeholder of the label's localized text.
            Assets.Scripts.Localization.LocalizationHelper.RefreshDynamicLabel(Level.GetComponent<Assets.Scripts.Localization.LabelLocalization>(), replaceableParameters);
        }

        public void SetExperience(int currentExperience, int requiredExperience)
        {
            Experience.text = string.Format("{0} / {1}", currentExperience, requiredExperience);
            var rectTransform = ExperienceBarFill.rectTransform;
            var oldRect = rectTransform.rect;
            // The fill width scales the background width by current over required experience,
            // computed in float. With 50 of 200 experience and a 400-wide background the fill is
            // 100 wide.
            var newWidth = currentExperience * ExperienceBarBackground.rectTransform.rect.width / requiredExperience;
            // Only the width changes; the height is kept from the current rect.
            rectTransform.sizeDelta = new Vector2(newWidth, oldRect.height);
        }

        public void SetHealth(int health)
        {
            Health.text = health.ToString();
        }

        public void SetAddedHealth(int addedHealth)
        {
            AddedHealth.text = string.Format("+{0}", addedHealth);
        }

        public void CloseDialog()
        {
            CloseUI();
            UiManager.ShowScreen("DeckScreen");
            // Restarts the menu song that Start stopped.
            _musicManager.Play(SoundsId.MenuSong);
        }

        public void SetHero(string hero)
        {
            _playerModelHolder.LoadModel(hero, HeroHolder);
            _playerModelHolder.PlayAnimation(LevelUpAnimationName);
        }

        private Assets.Scripts.Data.Log.Amplitude.IEventLogger GetEventLogger()
        {
            var appComponent = ApplicationContext.Get().GetApplicationComponent();
            return appComponent.GetAmplitudeEventLogger();
        }

        public void ShowLevelUpHint()
        {
            var billboardHint = _billboardHintFactory.create(TutorialHolder.transform);
            billboardHint.SetBillboardInfo(new BillBoardInfo(LevelUpTutorialKey, BillBoardExpression.Rocky7));
            // Blocks this screen with no exceptions, then highlights the hint holder, the
            // character holder and the level label.
            _uiHighlightView.BlockUIElements(gameObject, new GameObject[] { });
            _uiHighlightView.SetUIElements(new GameObject[] { TutorialHolder, CharacterHolder.gameObject, Level.gameObject }).HighlightElements();
            _showingTutorial = true;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (_showingTutorial)
            {
                // Clearing the flag first makes the dismissal run only once per hint.
                _showingTutorial = false;
                TutorialHolder.SetActive(false);
                _uiHighlightView.UnblockAllUIElements();
                _uiHighlightView.HideHighlights();
            }
        }
    }
}
