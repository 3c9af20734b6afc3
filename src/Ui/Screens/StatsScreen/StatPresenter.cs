/*
 * Renders one unit card's details into an IStatView and runs unit upgrades.
 * InitializeInfoWithCardModel feeds SetViewValues, which combines the unit definition, the
 * player's owned copy and the next level's upgrade multipliers into stat rows, progress, rarity
 * and upgrade-button state. UpgradeUnit starts an upgrade through the collection repository. On
 * success the new unit is stored, coins and progress are updated, the card is re-rendered and the
 * level-up screen opens; on error the failure is logged. Either outcome clears the in-flight flag
 * and re-enables the button.
 */
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Ui.Mappers;
using Assets.Scripts.Ui.Models;
using Assets.Scripts.Utils.Log;
using Domain.Model;
using UniRx;
using Utils.Subscriber;

namespace Ui.Screens.StatsScreen
{
    public class StatPresenter : BasePresenter<IStatView>, IStatActions
    {
        /// <summary>
        /// The card currently shown. SetViewValues sets it and UpgradeUnit and CanUpgrade read it,
        /// so a card must be shown before either of them runs.
        /// </summary>
        private Assets.Scripts.Ui.Models.CardModel _selectedCard;
        private readonly IPlayerRepository _playerRepository;
        private readonly IUnitDefinitionRepository _unitDefinitionRepository;
        private readonly IPlayerUnitCollectionRepository _playerUnitCollectionRepository;
        private readonly IUnitUpgradeDefinitionRepository _unitUpgradeDefinitionRepository;
        private readonly User _user;
        /// <summary>
        /// User and player are fetched once in the constructor. CanUpgrade checks coins on this
        /// cached _player, while UpdatePlayerInfo fetches the player again from the repository.
        /// </summary>
        private readonly IPlayer _player;
        private readonly CardMapper _cardMapper;
        /// <summary>
        /// True from sending an upgrade request until its success or error callback runs; it turns
        /// away repeated taps.
        /// </summary>
        private bool _upgradeUnitRequestActive = false;

        public StatPresenter(IUserRepository userRepository,
                             IUnitDefinitionRepository unitDefinitionRepository,
                             IPlayerUnitCollectionRepository playerUnitCollectionRepository,
                             IPlayerRepository playerRepository,
                             IUnitUpgradeDefinitionRepository unitUpgradeDefinitionRepository,
                             CardMapper cardMapper)
        {
            _unitDefinitionRepository = unitDefinitionRepository;
            _user = userRepository.Get();
            _playerUnitCollectionRepository = playerUnitCollectionRepository;
            _playerRepository = playerRepository;
            _unitUpgradeDefinitionRepository = unitUpgradeDefinitionRepository;
            _player = _playerRepository.Get();
            _cardMapper = cardMapper;
        }

        public void UpgradeUnit()
        {
            if (_upgradeUnitRequestActive)
                return;

            // ResolvedSubscriber delivers the request's outcome to OnUpgradeUnitSuccess or
            // OnUpgradeUnitError.
            _playerUnitCollectionRepository.UpgradeUnit(_user, _selectedCard.Code)
                                           .Subscribe(new ResolvedSubscriber<UnitUpgradeResult>(GetUiResolution(),
                                                                         OnUpgradeUnitSuccess, OnUpgradeUnitError));
            // Marks the request as in flight and disables the button; OnUpgradeUnitFinished undoes
            // both.
            _upgradeUnitRequestActive = true;
            GetView().SetUpgradeButtonEnabled(false);
        }

        private bool CanUpgrade()
        {
            // Only reached when the card model is Upgradeable, because the && in SetViewValues
            // short-circuits. The unit is looked up in the player's owned collection by the
            // selected card's code.
            IUnit unitFromResources = _playerUnitCollectionRepository.GetPlayerUnitCollection().GetUnitCollection().GetUnit(_selectedCard.Code);
            return unitFromResources.CanUpgrade(_player.PlayerProfile.Coins);
        }

        private void OnUpgradeUnitSuccess(UnitUpgradeResult unitUpgradeResult)
        {
            IUnit newUnit = unitUpgradeResult.NewUnit;
            // Writes the new upgradeable flag onto the model shown so far, before SetViewValues
            // replaces _selectedCard with a model mapped from the new unit.
            _selectedCard.Upgradeable = newUnit.NextUpgradeGoals.Upgradeable;

            // The unit is stored and coins and progress are updated before SetViewValues, which
            // reads the unit back from the collection for its stats and its upgrade check.
            _playerUnitCollectionRepository.StoreCollectionUnit(newUnit);
            UpdatePlayerInfo(unitUpgradeResult);
            SetViewValues(_cardMapper.Map(newUnit));
            GetView().RefreshTopBarView();
            // The level-up screen is shown and this screen closes; the in-flight flag is cleared
            // afterwards.
            GetView().GoToLevelUpScreen(unitUpgradeResult);
            OnUpgradeUnitFinished();
        }

        /// <summary>
        /// Only logs and re-enables the button; the shown values and the player data stay
        /// unchanged.
        /// </summary>
        private void OnUpgradeUnitError(System.Exception exception)
        {
            DLog.Error("Error while trying to upgrade unit");
            DLog.Exception(exception);
            OnUpgradeUnitFinished();
        }

        private void UpdatePlayerInfo(UnitUpgradeResult unitUpgradeResult)
        {
            IPlayer player = _playerRepository.Get();
            // Coins drop by the cost carried in the result, and progress is replaced wholesale by
            // the resulting progress, so level and XP come from the result rather than being
            // computed here.
            player.PlayerProfile.SubtractCoins(unitUpgradeResult.UpgradeCost);
            player.PlayerProgress = unitUpgradeResult.ResultingPlayerProgress;
        }

        private void OnUpgradeUnitFinished()
        {
            _upgradeUnitRequestActive = false;
            GetView().SetUpgradeButtonEnabled(true);
        }

        public void InitializeInfoWithCardModel(CardModel model, bool isInDeck)
        {
            SetViewValues(model);
            // The add button is enabled only for cards not already in the deck.
            SetVisibilityAddButton(!isInDeck);
        }

        private void SetViewValues(CardModel model)
        {
            // Stored first because CanUpgrade, called below, reads _selectedCard.
            _selectedCard = model;

            UnitDefinition unitDefinition = _unitDefinitionRepository.GetUnitDefinition(model.Code);

            IUnit unitFromResources = 
                _playerUnitCollectionRepository.GetPlayerUnitCollection()
                                               .GetUnitCollection()
                                               .GetUnit(_selectedCard.Code);

            // Checks if unitFromResources is null, in the case of a new unit, use the stats of unitDefition to have a complete unit structure
            IUnitStats unitStats = unitFromResources == null ? unitDefinition.Stats : unitFromResources.GetStats();

            // View
            GetView().SetName(unitDefinition.Code);
            GetView().SetCost(unitStats.Cost);

            float nextLevelHealth = 0;
            float nextLevelDamage = 0;
            // isUpgradable needs both a further level (model.Upgradeable) and CanUpgrade's
            // approval with the player's coins; it also decides whether upgrade deltas are shown.
            bool isUpgradable = model.Upgradeable && CanUpgrade();
            if (isUpgradable)
            {
                // The next level's multipliers come from the upgrade definition for the unit's
                // rarity at CurrentLevel + 1. They are applied to the base definition stats, not
                // to the current ones.
                UnitUpgradeDefinition unitUpgradeDefinition = _unitUpgradeDefinitionRepository
                                                                .GetUnitUpgradeDefinition(unitDefinition.Rarity,
                                                                                          model.CurrentLevel + 1);

                nextLevelHealth = unitDefinition.Stats.Health * unitUpgradeDefinition.UnitStatMultiplier.HealthMultiplier;
                nextLevelDamage = unitDefinition.Stats.Damage * unitUpgradeDefinition.UnitStatMultiplier.DamageMultiplier;
            }
			
            // The delta is the floored next-level value minus the current value. For example, base
            // damage 50 with multiplier 1.25 gives 62.5, floored to 62, and a current damage of 57
            // shows "+5". Stats of zero or less get no row.
            if (unitStats.Damage > 0)
                GetView().SetStat(StatScreen.StatType.Damage, unitStats.Damage.ToString(),
                                  (isUpgradable) ? "+" + ((int)System.Math.Floor(nextLevelDamage) - unitStats.Damage) : string.Empty);
            if (unitStats.Health > 0)
                GetView().SetStat(StatScreen.StatType.Life, unitStats.Health.ToString(),
                                  (isUpgradable) ? "+" + ((int)System.Math.Floor(nextLevelHealth) - unitStats.Health) : string.Empty);

            // Range is shown as a melee, short or large description rather than as a number.
            if (unitStats.Range.ToFloat() > 0.0f)
                GetView().SetUnitRangeDescription(unitStats.Range.ToFloat());
            if (unitStats.SpawnedUnits > 0 )
                GetView().SetStat(StatScreen.StatType.Quantity, unitStats.SpawnedUnits.ToString(), string.Empty);

            // The target row is always set, unlike the conditional stats around it.
            SetTargetDescription(unitStats);

            if (unitStats.Speed.ToFloat() > 0.0f)
                GetView().SetStat(StatScreen.StatType.Speed, unitStats.Speed.ToString(), string.Empty);

            // Cooldown is always shown, with 1 added to the stat; for example, 0.5 becomes 1.5 and
            // is shown as "1.50".
            GetView().SetStat(StatScreen.StatType.Cooldown, DoFormat(1f + unitStats.AttackCooldown.ToFloat()), string.Empty);

            // Affected targets appear only when more than one target is hit.
            if (unitStats.AffectedTargets > 1)
                GetView().SetStat(StatScreen.StatType.AffectedTargets, unitStats.AffectedTargets.ToString(), string.Empty);

            if (unitStats.AffectedRadius.ToFloat() > 0.0f)
                GetView().SetStat(StatScreen.StatType.Radius, unitStats.AffectedRadius.ToString(), string.Empty);

            if (unitStats.Duration.ToFloat() > 0.0f)
                GetView().SetStat(StatScreen.StatType.Duration, unitStats.Duration.ToString(), string.Empty);

            GetView().SetLevel(model.CurrentLevel);
            GetView().SetDescription(model.Code);
            GetView().SetProgress(model.CurrentCopies, model.CopiesRequiredForNextLevel, model.Upgradeable);
            GetView().SetBonusXP(model.XpReward);
            GetView().SetUpgradeCost(model.CoinsRequiredForNextLevel);
            // Transport type and rarity are passed as enum integers, which the view uses as
            // indexes into its lookup arrays.
            GetView().SetUniTypeDescription((int)unitStats.TransportType);
            GetView().SetUnitRarity((int)unitDefinition.Rarity);
            GetView().LoadPreviewModel(unitDefinition.Code);
            // The first argument says whether the upgrade can be bought now; the second says
            // whether any level remains.
            GetView().ShowUpgradeButton(isUpgradable, model.Upgradeable);
        }

        /// <summary>
        /// Formats to two decimals and drops them when both are zero. For example, 1.5 gives
        /// "1.50", while 2.0 gives "2.00" and so returns "2". The whole part comes from casting the
        /// number to int.
        /// </summary>
        public string DoFormat(float number)
        {
            string result = string.Format("{0:0.00}", number);

            if (result.EndsWith("00"))
            {
                return ((int)number).ToString();
            }

            return result;
        }

        private void SetVisibilityAddButton(bool enabled)
        {
            GetView().SetAddButtonVisibility(enabled);
        }

        /// <summary>
        /// Maps target types to the indexes of the view's target description array: Ground 0,
        /// Flying 1, Both 2. Any other value keeps 0.
        /// </summary>
        private void SetTargetDescription(IUnitStats stats)
        {
            int targetIndex = 0;
            switch (stats.TargetType)
            {
                case UnitTargetType.Both:
                    targetIndex = 2;
                    break;
                case UnitTargetType.Flying:
                    targetIndex = 1;
                    break;
                case UnitTargetType.Ground:
                    targetIndex = 0;
                    break;
            }

            GetView().SetUnitTargetDescription(targetIndex);
        }

    }
}
