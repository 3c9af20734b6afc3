/*
 * Pairs a unit definition with a quantity as public mutable fields; neither is validated, so null
 * or negative values pass through.
 */
namespace Assets.Scripts.Domain.Model
{
    public class UnitReward
    {
        public UnitDefinition unitDefinition;
        public int quantity;

        public UnitReward(UnitDefinition unitDefinition, int quantity)
        {
            this.unitDefinition = unitDefinition;
            this.quantity = quantity;
        }
    }
}
