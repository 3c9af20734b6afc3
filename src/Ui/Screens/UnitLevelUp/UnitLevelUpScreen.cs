/*
 * Dialog that presents a unit's upgrade: portrait, localized level and name, energy cost, damage
 * and health gains, copy progress, and an optional tutorial hint. SetData must be called before
 * Start, because Start creates the UnitLevelUpPresenter and hands it the stored UnitUpgradeResult.
 * The presenter then calls back the IUnitLevelUpView setters. Start also swaps the menu song for
 * level-up music, and CloseDialog plays the menu song again. While the hint is up the screen is
 * blocked, and the next pointer click on the screen dismisses it.
 */
using Assets.Scripts.Data.Log.Amplitude;
using Assets.Scripts.Localization;
using Assets.Scripts.Tutorial;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Ui.Screens.Base;
using Assets.Scripts.Ui.Widgets.Tutorial;
using Domain.Model;
using Injection.Components;
using Sound;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Ui.Screens.UnitLevelUp;
using Ui.Utils;

namespace Ui.Screens.UnitLevelUp
{
    public class UnitLevelUpScreen : BaseUIScreen<IUnitLevelUpView>, IUnitLevelUpView, IDataSettableUIScreen<UnitUpgradeResult>, IPointerClickHandler
    {
        private const string PortraitAnimationName = "Idle";
        private const string UnitLevelUpTutorialKey = "tuto_12";

        public Text TitleLevel;
        public Text CenterLevel;
        public Text EnergyCost;
        public Text PreviousDamage;
        public Text AddedDamage;
        public Text PreviousHealth;
        public Text AddedHealth;
        public Text UpgradeProgressText;
        public Image LevelBar;
        public Image LevelBarBack;
        public Image GreenArrow;
        public Image YellowArrow;
        public Text Name;
        public Button CloseButton;
        public Transform UnitPortraitHolder;
        public GameObject TutorialHolder;
        public GameObject UnitHolderWithTexture;
        public GameObject Gem;

        private UnitLevelUpPresenter _presenter;
        /// <summary>
        /// Places the unit model under UnitPortraitHolder and plays its animation.
        /// </summary>
        private readonly ModelLoader _unitLoader = new UnitModelLoader();
        private BillboardHintFactory _billboardHintFactory;
        private UIHighlightView _uiHighlightView;
        /// <summary>
        /// True only between ShowLevelUpHint and the next click on this screen; OnPointerClick acts
        /// only while it is set.
        /// </summary>
        private bool _showingTutorial;
        private UnitUpgradeResult _data;
        private ISoundManager _soundFxManager;
        private ISoundManager _musicManager;

        public void Start()
        {
            base.Start();
            
            IApplicationComponent applicationComponent = ApplicationContext.Get().GetApplicationComponent();
            _billboardHintFactory = new BillboardHintFactory();
            _uiHighlightView = applicationComponent.GetUIHighlightView();
            _soundFxManager = applicationComponent.GetSoundFxManager();
            _musicManager = applicationComponent.GetMusicManager();
            
            IEventLogger eventLogger = GetEventLogger();
            var tutorialManager = applicationComponent.GetTutorialManager();
            _presenter = new UnitLevelUpPresenter(eventLogger, tutorialManager);
            _presenter.AttachView(this);
            _presenter.SetUnitLevelUpInfo(_data);
            // Both listeners run on click in the order added: first the presenter routes and
            // closes, then the button sound plays.
            CloseButton.onClick.AddListener(_presenter.CloseButtonClicked);
            CloseButton.onClick.AddListener(OnCommonButtonPressed);
            
            // Only the menu song is stopped here; CloseDialog starts it again.
            _musicManager.StopBySoundId(Sound.SoundsId.MenuSong);
            _musicManager.Play(Sound.SoundsId.UnitLevelUp);
        }

        private void OnCommonButtonPressed()
        {
            _soundFxManager.Play(Sound.SoundsId.UiPressButton);
        }

        /// <summary>
        /// Stores the upgrade result for Start, which is the only place it is read, so calling this
        /// after Start changes nothing on screen.
        /// </summary>
        public void SetData(UnitUpgradeResult data)
        {
            _data = data;
        }

        private IEventLogger GetEventLogger()
        {
            IApplicationComponent applicationComponent = ApplicationContext.Get().GetApplicationComponent();
            return applicationComponent.GetAmplitudeEventLogger();
        }

        public void CloseDialog()
        {
            CloseUI();
            _musicManager.Play(Sound.SoundsId.MenuSong);
        }

        public void GoToPreviousScreen()
        {
            // Shows the deck screen by name rather than returning to a recorded previous screen.
            UiManager.ShowScreen("DeckScreen");
        }

        public void GoToPlayerLevelUpScreen(PlayerLevelUpInfo playerLevelUpInfo)
        {
            // Passes the before and after progress as the next screen's data.
            UiManager.ShowScreen("PlayerLevelUpScreen", playerLevelUpInfo);
        }

        public void ShowUnitPortrait(string code)
        {
            _unitLoader.LoadModel(code, UnitPortraitHolder);
            // Plays the idle clip on the model just loaded for this code.
            _unitLoader.PlayAnimation(PortraitAnimationName);
        }

        public void SetLevel(int level)
        {
            // The title and center labels are both localized templates filled with the same level
            // parameter, passed as a string.
            Dictionary<string, object> parameters = new Dictionary<string, object> {{"level", level.ToString()}};
            LabelLocalization[] components = {
                TitleLevel.GetComponent<LabelLocalization>(),
                CenterLevel.GetComponent<LabelLocalization>()
            };
            LocalizationHelper.RefreshDynamicLabels(components, parameters);
        }

        public void SetCost(int cost)
        {
            EnergyCost.text = cost.ToString();
        }

        public void SetPreviousDamage(int previousDamage)
        {
            PreviousDamage.text = previousDamage.ToString();
        }

        public void SetAddedDamage(int addedDamage)
        {
            AddedDamage.text = GetAddedStat(addedDamage);
        }

        public void SetPreviousHealth(int previousHealth)
        {
            PreviousHealth.text = previousHealth.ToString();
        }

        public void SetAddedHealth(int addedHealth)
        {
            AddedHealth.text = GetAddedStat(addedHealth);
        }

        public void SetUpgradeProgress(int currentCopies, int upgradeCost)
        {
            // The text shows the raw counts, such as "3/5", while the bar below is capped at full.
            UpgradeProgressText.text = string.Format("{0}/{1}", currentCopies, upgradeCost);
            SetLevelBarWithCopies(currentCopies, upgradeCost);
        }

        private void SetLevelBarWithCopies(int value, int total)
        {
            Rect rect = LevelBar.rectTransform.rect;
            float width = LevelBarBack.rectTransform.rect.width;
            // The fill is the back bar's width times copies/cost, capped at 1. With a 300-unit
            // back bar, 3 of 5 copies gives 180, and 7 of 5 stays at 300.
            LevelBar.rectTransform.sizeDelta = new Vector2(width * Mathf.Min(1, (float) value / total), rect.height);
        }

        public void SetName(string code)
        {
            var labelParameters = new Dictionary<string, object> {{"code", code}};
            // The unit code is passed as the template parameter of the name label's localization
            // rather than written as text.
            LocalizationHelper.RefreshTemplateLabel(Name.GetComponent<LabelLocalization>(), labelParameters);
        }

        public void ShowFullBarSign()
        {
            GreenArrow.enabled = true;
            YellowArrow.enabled = false;
        }

        /// <summary>
        /// Hides both arrows and the bar, and replaces the counter with a fixed, non-localized
        /// text.
        /// </summary>
        public void SetMaxLevelReached()
        {
            GreenArrow.enabled = false;
            YellowArrow.enabled = false;
            UpgradeProgressText.text = "Max Level";
            LevelBar.enabled = false;
        }

        public void ShowProgressBarSign()
        {
            GreenArrow.enabled = false;
            YellowArrow.enabled = true;
        }

        private string GetAddedStat(int stat)
        {
            // Prefixes a plus sign, so 4 becomes "+4".
            return string.Format("+{0}", stat);
        }

        public void ShowLevelUpHint()
        {
            // Creates the hint under TutorialHolder with the level-up tutorial text key and a
            // fixed billboard expression.
            BillboardHint billboardHint = _billboardHintFactory.create(TutorialHolder.transform);
            
            billboardHint.SetBillboardInfo(
                new BillBoardInfo(
                    UnitLevelUpTutorialKey, 
                    BillBoardExpression.Rocky6
                )
            );
            
            // Blocks this screen's object, then registers the tutorial holder, center level,
            // portrait holder and gem as the elements to highlight.
            _uiHighlightView
                .BlockUIElements(
                    gameObject
                );
            _uiHighlightView
                .SetUIElements(
                    TutorialHolder,
                    CenterLevel.gameObject,
                    UnitHolderWithTexture.gameObject,
                    Gem
                )
                .HighlightElements();
            
            _showingTutorial = true;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Only the first click after the hint appears acts: it hides the holder and releases
            // the blocking and highlights. Later clicks do nothing.
            if(_showingTutorial)
            {
                _showingTutorial = false;
                
                TutorialHolder.SetActive(false);
                
                _uiHighlightView.UnblockAllUIElements();
                _uiHighlightView.HideHighlights();
            }
        }
    }
}
