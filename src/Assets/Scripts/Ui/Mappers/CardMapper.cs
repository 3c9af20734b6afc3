/*
 * Converts a domain unit into the card model the UI displays, copying its level, copies, next
 * upgrade goals and stat multipliers; every card it builds has Empty set to false.
 */
using Assets.Scripts.Domain.Mapper;
using Assets.Scripts.Ui.Models;
using Domain.Model;

namespace Assets.Scripts.Ui.Mappers {
    public class CardMapper : ListMapper<IUnit, CardModel> {
        public override CardModel Map(IUnit unit){
            return new CardModel(
            unit.GetCode(),
            unit.Level,
            unit.Copies,
            unit.NextUpgradeGoals.CoinsRequired,
            unit.NextUpgradeGoals.CopiesRequired,
            unit.NextUpgradeGoals.XpReward,
            unit.NextUpgradeGoals.Upgradeable,
            unit.UnitStatMultiplier.DamageMultiplier,
            unit.UnitStatMultiplier.HealthMultiplier);
        }
    }
}
