/*
 * Contracts for the card detail screen. IStatActions loads a card model along with whether it is
 * in the deck. IStatView renders the name, cost, level, stats, description, progress, upgrade
 * controls and a preview model, and hands off to the level-up screen with an upgrade result.
 */
using System;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Ui.Models;
using Domain.Model;

namespace Ui.Screens.StatsScreen
{
    public interface IStatActions
    {
        void InitializeInfoWithCardModel(CardModel model, bool isInDeck);
    }

    public interface IStatView : BaseViewContract
    {
        void InitWithCardModel(CardModel card, bool isInDeck);
        void GoToLevelUpScreen(UnitUpgradeResult info);
        void SetName(String name);
        void SetCost(int cost);
        void SetLevel(int level);
        /// <summary>
        /// When upgradeVal is omitted it becomes an empty string; as an interface default, it
        /// applies to calls made through IStatView.
        /// </summary>
        void SetStat(StatScreen.StatType statType, String val, String upgradeVal = "");
        void SetDescription(String unitCode);
        void SetProgress(int value, int total, bool isUpgradable);
        void SetBonusXP(int value);
        void SetUpgradeCost(int cost);
        /// <summary>
        /// These description setters take an integer index rather than text, so the view resolves
        /// each index to what it displays.
        /// </summary>
        void SetUniTypeDescription(int index);
        void SetUnitRarity(int index);
        void SetAddButtonVisibility(bool enabled);
        void SetUnitTargetDescription(int index);
        void SetUnitRangeDescription(float range);
        void LoadPreviewModel(string name);
        void ShowUpgradeButton(bool canUpgrade, bool isUpgradeable);
        void SetUpgradeButtonEnabled(bool enable);
        void RefreshTopBarView();
    }
}
