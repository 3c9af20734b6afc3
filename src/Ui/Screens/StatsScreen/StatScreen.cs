/*
 * Unity screen that shows one unit card's stats and lets the player upgrade it or pick it for the
 * deck. SetData stores the card and its deck flag, creates a StatPresenter on first use, attaches
 * this screen as the presenter's view and lets the presenter call the IStatView setters. Each stat
 * row is a prefab instance kept in _statsGO at its StatType index; it is created on first use and
 * refilled on later renders. Icons, localization key fragments, rarity colors and range thresholds
 * are built lazily on first lookup. Buttons play a press sound, then either ask the presenter to
 * upgrade or reopen the deck screen with the card.
 */
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Localization;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Ui.Models;
using Assets.Scripts.Ui.Screens.Base;
using Assets.Scripts.Ui.Screens.CardSelection;
using Assets.Scripts.Ui.Screens.StatsScreen;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Domain.Model;
using Injection.Components;
using Sound;
using Utils;
using Utils.Subscriber;

namespace Ui.Screens.StatsScreen
{
    public class StatScreen : BaseUIScreen<IStatView>, IStatView, IDataSettableUIScreen<StatScreenInfo>, BaseViewContract
    {
        /// <summary>
        /// Child paths under UpgradeButton for its label and its bonus marker, used by
        /// ShowUpgradeButton.
        /// </summary>
        private const string UpgradeTextButtonPath = "BtnLayout/BtnTxt";
        private const string BonusTextPath         = "Bonus";

        /// <summary>
        /// The values index _icons, _statNames and _statsGO. LEN is the count and sizes those
        /// arrays, so any new stat must be added before LEN.
        /// </summary>
        public enum StatType
        {
            Damage = 0,
            Life,
            Quantity,
            Reach,
            Speed,
            TargetQuantity,
            Duration,
            Radius,
            AffectedTargets,
            Cooldown,
            TargetPriority,
            LEN
        }

        /// <summary>
        /// Sprites assigned in the Inspector; CreateIconCollection places them into _icons by
        /// StatType.
        /// </summary>
        public Sprite IconAttack;
        public Sprite IconLife;
        public Sprite IconQuantity;
        public Sprite IconReach;
        public Sprite IconSpeed;
        public Sprite IconRadius;
        public Sprite IconTarget;
        public Sprite IconCooldown;
        public Sprite IconNumberOfTargets;
        public Sprite IconDuration;
        public Transform ModelPreviewRoot;

        public Button CloseButton;
        public Button UpgradeButton;
        public Button AddButton;

        public Text UpgradeCostText;
        public Text CostText;
        public Text NameText;
        public Text LevelText;
        public Text BonusXPText;
        public Text DescriptionText;
        public Text ProgressText;
        public Text UnitTypeDescription;
        public Text UnitRarityText;

        public GameObject MaxLevelContainer;
        public Image ProgressBarBackground;
        public Image ProgressBar;
        public Image HexagonBar;
        public GameObject ProgressBarMax;

        public Image UpgradeArrow;
        public Image FillArrow;
        public Image RarityBackground;
        
    
        /// <summary>
        /// Prefab for one stat row. It must contain StatBackground, TitleTxt, NumTxt, UpgradeTxt
        /// and Icon children, which the setters find by path.
        /// </summary>
        public GameObject StatContainerPrefab;
        public Transform StatContainerParent;

        /// <summary>
        /// Resources folder from which LoadPreviewModel loads the preview prefab named by the unit
        /// code.
        /// </summary>
        private const string CharactersPath = "Characters/Portraits/";
        private const string TitleTxtPath = "TitleTxt";
        private const string NumTxtPath = "NumTxt";
        private const string UpgradeNumTxtPath = "UpgradeTxt";
        private const string IconPath = "Icon";
        private const string BarAllPath = "BarAll";
        private const string BarAttackPath = "BarAttack";
        private const string BarLifePath = "BarLife";

        /// <summary>
        /// Alpha of the upgrade texts when the upgrade is affordable and when it is not.
        /// </summary>
        private const float ActiveAlpha = 1f;
        private const float DeactiveAlpha = 0.5f;
        /// <summary>
        /// Width of the progress bar at 100%; SetProgress scales it by the copy ratio.
        /// </summary>
        private const float MaxBarWidth = 337f;

        //stats
        private GameObject[] _statsGO;
        private Sprite[] _icons;
        private StatPresenter _statPresenter;
        /// <summary>
        /// Card and deck flag from SetData, handed back to the deck screen when this screen closes.
        /// </summary>
        private CardModel _model;
        private bool _isInDeck;

        /// <summary>
        /// These lookup arrays stay null until a getter or setter first needs them, which then
        /// calls the matching Create method.
        /// </summary>
        private string[] _statNames;
        private string[] _rarityNames;
        private string[] _unitTypeDescription;
        private string[] _unitTargetDescription;
        private string[] _unitRangeDescription;
        private float[] _unitRanges;
        /// <summary>
        /// The single preview instance; once it is set, LoadPreviewModel loads no other.
        /// </summary>
        private GameObject _previewModelGo;
        private Color[] _rarityColors;
        private Color[] _rarityTitleColors;

        private ISoundManager _soundFxManager;

        public void Start()
        {
            base.Start();
            
            _soundFxManager = ApplicationContext.Get().GetApplicationComponent().GetSoundFxManager();

            // Common button pressed sound
            CloseButton.onClick.AddListener(OnCommonButtonPressed);
            UpgradeButton.onClick.AddListener(OnCommonButtonPressed);
            AddButton.onClick.AddListener(OnCommonButtonPressed);

            // Common buttons action
            CloseButton.onClick.AddListener(OnCloseButton);
            // Action listeners are added after the sound listeners, so each button carries both.
            UpgradeButton.onClick.AddListener(OnUpgradeButton);
            AddButton.onClick.AddListener(OnAddButton);
        }

        private void CreateIconCollection()
        {
            _icons = new Sprite[(int)StatType.LEN];
            _icons[(int)StatType.Damage] = IconAttack;
            _icons[(int)StatType.Life] = IconLife;
            _icons[(int)StatType.Quantity] = IconQuantity;
            _icons[(int)StatType.Reach] = IconReach;
            _icons[(int)StatType.Speed] = IconSpeed;
            _icons[(int)StatType.TargetQuantity] = IconNumberOfTargets;
            _icons[(int)StatType.Duration] = IconDuration;
            _icons[(int)StatType.Radius] = IconRadius;
            // TargetQuantity and AffectedTargets share the number-of-targets icon.
            _icons[(int)StatType.AffectedTargets] = IconNumberOfTargets;
            _icons[(int)StatType.Cooldown] = IconCooldown;
            _icons[(int)StatType.TargetPriority] = IconTarget;
        }

        private void CreateStatNames()
        {
            _statNames = new string[(int)StatType.LEN];
            // The values are localization key fragments that SetStatName inserts into the "stat"
            // placeholder of each row title.
            _statNames[(int)StatType.Damage] = "damage";
            _statNames[(int)StatType.Life] = "hit_points";
            _statNames[(int)StatType.Quantity] = "quantity_spawn";
            _statNames[(int)StatType.Reach] = "range";
            _statNames[(int)StatType.Speed] = "speed";
            _statNames[(int)StatType.AffectedTargets] = "target";
            _statNames[(int)StatType.Duration] = "duration";
            _statNames[(int)StatType.Radius] = "affected_radius";
            _statNames[(int)StatType.TargetQuantity] = "target_quantity";
            _statNames[(int)StatType.Cooldown] = "cooldown_attack";
            _statNames[(int)StatType.TargetPriority] = "target_priority";
        }

        private void CreateRarityNames()
        {
            // Sized Legendary + 1, so any rarity index passed in must lie between 0 and Legendary.
            _rarityNames = new string[(int)RarityType.Legendary + 1];
            _rarityNames[(int)RarityType.Normal] = "common";
            _rarityNames[(int)RarityType.Rare] = "rare";
            _rarityNames[(int)RarityType.Epic] = "epic";
            _rarityNames[(int)RarityType.Legendary] = "legendary";
        }

        private void CreateRarityColors()
        {
            _rarityColors = new Color[(int)RarityType.Legendary + 1];
            _rarityColors[(int)RarityType.Normal] = Colors.RarityNormalColor;
            _rarityColors[(int)RarityType.Rare] = Colors.RarityRareColor;
            _rarityColors[(int)RarityType.Epic] = Colors.RarityEpicColor;
            _rarityColors[(int)RarityType.Legendary] = Colors.RarityLegendaryColor;

            // Title colors are the rarity colors lightened by 0.25 on red, green and blue, with
            // alpha unchanged; for example, (0.4, 0.2, 0.6, 1) becomes (0.65, 0.45, 0.85, 1).
            var titleShift = new Color(0.25f, 0.25f, 0.25f, 0f);
            _rarityTitleColors = new Color[(int)RarityType.Legendary + 1];
            _rarityTitleColors[(int) RarityType.Normal] = _rarityColors[(int) RarityType.Normal] + titleShift;
            _rarityTitleColors[(int) RarityType.Rare] = _rarityColors[(int) RarityType.Rare] + titleShift;
            _rarityTitleColors[(int) RarityType.Epic] = _rarityColors[(int) RarityType.Epic] + titleShift;
            _rarityTitleColors[(int) RarityType.Legendary] = _rarityColors[(int) RarityType.Legendary] + titleShift;
        }

        private void CreateUniTypeDescriptions()
        {
            // Indexed by the integer value of UnitTransportType sent by the presenter.
            _unitTypeDescription = new string[(int)UnitTransportType.Flying + 1];
            _unitTypeDescription[(int)UnitTransportType.Ground] = "ground";
            _unitTypeDescription[(int)UnitTransportType.Flying] = "air";
        }

        private void CreateUnitTargetDescription()
        {
            // Indexed as StatPresenter maps target types: 0 ground, 1 air, 2 both.
            _unitTargetDescription = new string[3];
            _unitTargetDescription[0] = "target_ground";
            _unitTargetDescription[1] = "target_air";
            _unitTargetDescription[2] = "target_both";
        }

        private void CreateUnitRangeDescription()
        {
            // Entries line up with the thresholds in CreateUnitRanges: index 0 melee, 1 short, 2
            // large.
            _unitRangeDescription = new string[3];
            _unitRangeDescription[0] = "range_melee";
            _unitRangeDescription[1] = "range_short";
            _unitRangeDescription[2] = "range_large";
        }

        public void SetData(StatScreenInfo info)
        {
            // Kept so the close and add buttons can return the same card to the deck screen.
            _isInDeck = info.IsInDeck;
            _model = info.Model;
            InitWithCardModel(_model, _isInDeck);
        }

        public void InitWithCardModel(CardModel model, bool isInDeck)
        {
            // The presenter is created once per screen instance from the application component's
            // repositories and mapper, then reused by later SetData calls.
            if (_statPresenter == null)
            {
                IApplicationComponent appComponent = ApplicationContext.Get().GetApplicationComponent();
                _statPresenter = new StatPresenter(appComponent.GetUserRepository(),
                                                   appComponent.GetUnitDefinitionRepository(),
                                                   appComponent.GetPlayerUnitCollectionRepository(),
                                                   appComponent.GetPlayerRepository(),
                                                   appComponent.GetUnitUpgradeDefinitionRepository(),
                                                   appComponent.GetCardMapper());
            }
            // The view is attached before the presenter is asked to render, since the presenter
            // reaches the widgets through GetView.
            _statPresenter.AttachView(this);
            _statPresenter.InitializeInfoWithCardModel(model, isInDeck);
        }

        public void SetStat(StatType statType, string valueStr, string upgradeStr = "")
        {
            // The row cache is allocated here and in the target and range setters, whichever of
            // them runs first.
            if (_statsGO == null)
            {
                _statsGO = new GameObject[(int)StatType.LEN];
            }

            // The array slot is passed by ref, so a newly instantiated row is stored back into
            // _statsGO and reused on the next render.
            CheckAndSetValues(valueStr, upgradeStr, statType, ref _statsGO[(int)statType]);
        }

        public void GoToLevelUpScreen(UnitUpgradeResult info)
        {
            // The level-up screen is shown with the upgrade result before this screen closes.
            UiManager.ShowScreen("UnitLevelUpScreen", info);
            UiManager.CloseScreen("UnitStatsScreen");
        }

        /// <summary>
        /// Fills a row whose value label is a localization template filled with the given keys.
        /// </summary>
        private void CheckAndSetLocalizedValues(Dictionary<string, object> replacableKeys, string upgradeStr, StatType statType, ref GameObject root)
        {
            SetCommonStatValues(upgradeStr, statType, ref root);
            SetStatValue(replacableKeys, root);
        }

        /// <summary>
        /// Fills a row whose value is plain text shown as given.
        /// </summary>
        private void CheckAndSetValues(string valueStr, string upgradeStr, StatType statType, ref GameObject root)
        {
            SetCommonStatValues(upgradeStr, statType, ref root);
            SetStatValue(valueStr, root);
        }

        private void SetCommonStatValues(string upgradeStr, StatType statType, ref GameObject root)
        {
            if (root == null)
            {
                // The row is created only when its slot is empty; existing rows are restyled and
                // refilled in place.
                root = Instantiate(StatContainerPrefab);
            }
            SetContainerStyle(root, statType);
            // worldPositionStays false keeps the prefab's local layout under the container.
            // Reparenting happens on every call, even for reused rows.
            root.transform.SetParent(StatContainerParent, false);

            
            SetStatName(statType, root);
            SetUpgradeValue(upgradeStr, root);
            SetIcon(statType, root);
        }

        private static void SetUpgradeValue(string upgradeStr, GameObject root)
        {
            Text upgradeTxt = root.transform.Find(UpgradeNumTxtPath).GetComponent<Text>();
            // An empty string clears the upgrade delta.
            upgradeTxt.text = upgradeStr;
        }

        private void SetIcon(StatType statType, GameObject root)
        {
            if (_icons == null)
            {
                CreateIconCollection();
            }
            Image icon = root.transform.Find(IconPath).GetComponent<Image>();
            icon.sprite = _icons[(int)statType];
        }

        private static void SetStatValue(string valueStr, GameObject root)
        {
            Text valueText = root.transform.Find(NumTxtPath).GetComponent<Text>();
            // Localization is switched off on the value label before the raw number is written.
            valueText.GetComponent<LabelLocalization>().IgnoreLocalization = true;
            valueText.text = valueStr;
        }

        private static void SetStatValue(Dictionary<string, object> replacableKeys, GameObject root)
        {
            Text valueText = root.transform.Find(NumTxtPath).GetComponent<Text>();
            // With null keys the label is left as it was.
            if (replacableKeys != null)
            {
                LocalizationHelper.RefreshTemplateLabel(valueText.GetComponent<LabelLocalization>(), replacableKeys);
            }
        }

        private void SetStatName(StatType statType, GameObject root)
        {
            if (_statNames == null)
            {
                CreateStatNames();
            }
            Dictionary<string, object> keys = new Dictionary<string, object>();
            // The row title comes from the label's template, with its "stat" placeholder set to
            // the key fragment for this stat.
            keys["stat"] = _statNames[(int)statType];

            Text nameText = root.transform.Find(TitleTxtPath).GetComponent<Text>();
            LocalizationHelper.RefreshTemplateLabel(nameText.GetComponent<LabelLocalization>(), keys);
        }

        private void SetContainerStyle(GameObject container, StatType statType)
        {
            //apply the general container style
            Image background = container.transform.Find("StatBackground").GetComponent<Image>();
            // Damage and Life rows get their own background colors; every other stat uses the
            // generic color.
            if (statType == StatType.Damage)
            {
                background.color = Colors.StatAttackColor;
            }
            else if (statType == StatType.Life)
            {
                background.color = Colors.StatLifeColor;
            }
            else
            {
                background.color = Colors.StatGenericColor;
            }
        }

        public void SetName(string unitCode)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>();
            keys["code"] = unitCode;
            LocalizationHelper.RefreshTemplateLabel(
                NameText.GetComponent<LabelLocalization>(), keys);
        }

        public void SetCost(int cost)
        {
            CostText.text = cost.ToString();
        }

        public void SetLevel(int level)
        {
            // Level goes through RefreshDynamicLabel with a "level" value, unlike the template
            // refresh used for the name and description.
            Dictionary<string, object> dynamicKeys = new Dictionary<string, object>();
            dynamicKeys["level"] = level;
            LocalizationHelper.RefreshDynamicLabel(
                LevelText.GetComponent<LabelLocalization>(), dynamicKeys);
        }

        public void SetDescription(string unitCode)
        {
            Dictionary<string, object> dynamicKeys = new Dictionary<string, object>();
            dynamicKeys["code"] = unitCode;
            LocalizationHelper.RefreshTemplateLabel(
                DescriptionText.GetComponent<LabelLocalization>(), dynamicKeys);
        }

        public void SetProgress(int value, int total, bool isUpgradable)
        {
            // The ratio is computed in float. For example, 7 of 10 copies gives 0.7: a green bar
            // 235.9 wide with the fill arrow. 12 of 10 gives 1.2, which counts as completed: a
            // yellow bar, the upgrade arrow, and a width capped at 337.
            float progress = (float) value/total;
            bool completed = progress >= 1;
            // When no further level exists, the text reads MAX LEVEL!, both bars are hidden and
            // ProgressBarMax is shown.
            ProgressText.text = isUpgradable ? value + "/" + total : "MAX LEVEL!";

            FillArrow.enabled = (isUpgradable && !completed);
            UpgradeArrow.enabled = (isUpgradable && completed);
            ProgressBar.enabled = isUpgradable;
            ProgressBar.color = completed ? Colors.YellowColor : Colors.GreenColor;
            ProgressBarBackground.enabled = isUpgradable;
            ProgressBarMax.SetActive(!isUpgradable);
            if (isUpgradable)
            {
                // Only the width changes; the bar keeps its current height.
                Rect originalBarRect = ProgressBar.rectTransform.rect;
                ProgressBar.rectTransform.sizeDelta = new Vector2(MaxBarWidth * Mathf.Min(1f, progress),
                                                                  originalBarRect.height);
            }
        }

        public void SetBonusXP(int bonus)
        {
            // For example, a bonus of 25 shows "+25 XP!".
            BonusXPText.text = "+" + bonus + " XP!";
        }

        public void SetUpgradeCost(int cost)
        {
            UpgradeCostText.text = cost.ToString();
        }

        public void SetUniTypeDescription(int index)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>();
            // The index is the integer transport type; the resolved key fragment fills the
            // "transport" placeholder.
            keys["transport"] = GetUnitTypeDescription(index);

            LocalizationHelper.RefreshTemplateLabel(
                UnitTypeDescription.GetComponent<LabelLocalization>(), keys);
        }

        private string GetUnitTypeDescription(int idx)
        {
            if (_unitTypeDescription == null)
            {
                CreateUniTypeDescriptions();
            }

            return _unitTypeDescription[idx];
        }

        public void SetUnitTargetDescription(int index)
        {
            // The target description is rendered as the TargetPriority stat row, with no upgrade
            // delta.
            if (_statsGO == null)
            {
                _statsGO = new GameObject[(int)StatType.LEN];
            }
            if (_unitTargetDescription == null)
            {
                CreateUnitTargetDescription();
            }

            Dictionary<string, object> keys = new Dictionary<string, object>();
            // Index 0, 1 or 2, as produced by the presenter's target mapping.
            keys["value"] = _unitTargetDescription[index];

            CheckAndSetLocalizedValues(keys, string.Empty, StatType.TargetPriority, ref _statsGO[(int)StatType.TargetPriority]);
        }

        public void SetUnitRangeDescription(float range)
        {
            if (_statsGO == null)
            {
                _statsGO = new GameObject[(int)StatType.LEN];
            }
            if (_unitRanges == null)
            {
                CreateUnitRanges();
            }

            // Picks the first threshold the range does not exceed, and clamps anything past the
            // last one. For example, 100 gives 0 (melee), 200 gives 1 (short) and 300 gives 2
            // (large), while 600 leaves the loop at 3, which is clamped to 2.
            int rangeIdx = 0;
            for (; rangeIdx < _unitRanges.Length; rangeIdx++)
            {
                if (range <= _unitRanges[rangeIdx])
                {
                    break;
                }
            }
            rangeIdx = System.Math.Min(_unitRanges.Length - 1, rangeIdx);

            Dictionary<string, object> keys = new Dictionary<string, object>();
            keys["value"] = GetUnitRangeDescription(rangeIdx);

            // Shown in the Reach row as a localized description instead of a number.
            CheckAndSetLocalizedValues(keys, string.Empty, StatType.Reach,
                ref _statsGO[(int)StatType.Reach]
            );
        }

        private void CreateUnitRanges()
        {
            // Ascending upper bounds in the units of the range stat; the search in
            // SetUnitRangeDescription relies on this order.
            _unitRanges = new float[3];
            _unitRanges[0] = 125.0f;
            _unitRanges[1] = 250f;
            _unitRanges[2] = 450f;
        }

        private string GetUnitRangeDescription(int idx)
        {
            if (_unitRangeDescription == null)
            {
                CreateUnitRangeDescription();
            }

            return _unitRangeDescription[idx];
        }

        public void SetUnitRarity(int index)
        {
            Dictionary<string, object> keys = new Dictionary<string, object>();
            // The same rarity index selects the name, the color shared by the hexagon and the
            // background, and the lighter title color.
            keys["rarity"] = GetRarityName(index);

            LocalizationHelper.RefreshTemplateLabel(
                UnitRarityText.GetComponent<LabelLocalization>(), keys);

            HexagonBar.color = GetRarityColor(index);
            UnitRarityText.color = GetRarityTitleColor(index);
            RarityBackground.color = GetRarityColor(index);
        }

        private string GetRarityName(int idx)
        {
            if (_rarityNames == null)
            {
                CreateRarityNames();
            }

            return _rarityNames[idx];
        }

        private Color GetRarityColor(int idx)
        {
            if (_rarityColors == null)
            {
                CreateRarityColors();
            }

            return _rarityColors[idx];
        }

        private Color GetRarityTitleColor(int idx)
        {
            if (_rarityTitleColors == null)
            {
                // CreateRarityColors fills both color arrays, so either getter builds them.
                CreateRarityColors();
            }

            return _rarityTitleColors[idx];
        }

        /// <summary>
        /// Common onclick buttons sounds
        /// </summary>
        public void OnCommonButtonPressed()
        {
            _soundFxManager.Play(SoundsId.UiPressButton);
        }

        public void OnCloseButton()
        {
            // Closing returns the card with mustReplace false; the add button passes true.
            CloseScreen(_model, _isInDeck, false);
        }

        public void OnUpgradeButton()
        {
            _statPresenter.UpgradeUnit();
        }

        public void OnAddButton()
        {
            CloseScreen(_model, _isInDeck, true);
        }

        private void CloseScreen(CardModel model, bool isInDeck, bool mustReplace)
        {
            // The deck screen receives the card, its deck flag and whether it should replace a
            // deck card. The dock and top bar are shown again after this screen closes.
            CardSelectionInfo cardSelectionInfo = new CardSelectionInfo(model, isInDeck, mustReplace);
            UiManager.ShowScreen("DeckScreen", cardSelectionInfo);
            UiManager.CloseScreen("UnitStatsScreen");
            UiManager.ShowDock();
            UiManager.ShowTopBar();
        }

        public void LoadPreviewModel(string modelName)
        {
            // Only one preview is created per screen instance; later calls return here, even for
            // another unit.
            if (_previewModelGo != null)
            {
                return;
            }
            // A missing prefab leaves the preview empty without raising an error.
            GameObject prefab = Resources.Load(CharactersPath + modelName, typeof(GameObject)) as GameObject;
            if (prefab != null)
            {
                _previewModelGo = GameObject.Instantiate(prefab);
                _previewModelGo.transform.SetParent(ModelPreviewRoot, false);
                // The preview is placed at the origin of ModelPreviewRoot.
                _previewModelGo.transform.localPosition = Vector3.zero;
            }
        }

        public void ShowUpgradeButton(bool canUpgrade, bool isUpgradeable)
        {
            // The upgrade button is shown only while another level exists; otherwise the max-level
            // container replaces it.
            UpgradeButton.gameObject.SetActive(isUpgradeable);
            MaxLevelContainer.SetActive(!isUpgradeable);

            if (isUpgradeable)
            {
                // When a level exists but cannot be bought, the button is disabled, its bonus
                // marker is hidden, and both the cost and button texts are dimmed to half alpha.
                UpgradeButton.interactable = canUpgrade;
                UpgradeButton.transform.Find(BonusTextPath).gameObject.SetActive(canUpgrade);

                Color color = UpgradeCostText.color;
                color.a = canUpgrade ? StatScreen.ActiveAlpha : StatScreen.DeactiveAlpha;
                UpgradeCostText.color = color;

                Text upgradeText = UpgradeButton.transform.Find(UpgradeTextButtonPath).GetComponent<Text>();
                color = upgradeText.color;
                color.a = canUpgrade ? StatScreen.ActiveAlpha : StatScreen.DeactiveAlpha;
                upgradeText.color = color;
            }
        }

        public void SetUpgradeButtonEnabled(bool enable)
        {
            // The presenter uses this to block the button while an upgrade request is in flight.
            UpgradeButton.interactable = enable;
        }

        public void SetAddButtonVisibility(bool enabled)
        {
            // Toggles only whether the button can be pressed; the add button stays visible.
            AddButton.interactable = enabled;
        }

        public void RefreshTopBarView()
        {
            // UiManager reloads the top bar values, which the presenter requests after coins and
            // progress change.
            UiManager.RefreshTopBarInfo();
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
