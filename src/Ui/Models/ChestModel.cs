/*
 * Immutable value for a chest's card data: code, level, energy and upgrade cost, copies, and
 * damage and health each split into a previous value and an added amount.
 */
namespace Ui.Models {
    public struct ChestModel {
        public readonly string Code;
        public readonly int Level;
        public readonly int EnergyCost;
        public readonly int UpgradeCost;
        public readonly int CurrentCopies;
        public readonly int PreviousDamage;
        public readonly int AddedDamage;
        public readonly int PreviousHealth;
        public readonly int AddedHealth;

        /// <summary>
        /// The parameters put upgradeCost before currentCopies, unlike the field order, so
        /// positional callers must follow this order. The default struct value has Code null and
        /// every number 0.
        /// </summary>
        public ChestModel(string code, int level, int energyCost,int upgradeCost, int currentCopies, int previousDamage, int addedDamage,
            int previousHealth, int addedHealth) {
            Code = code;
            Level = level;
            EnergyCost = energyCost;
            PreviousDamage = previousDamage;
            AddedDamage = addedDamage;
            PreviousHealth = previousHealth;
            AddedHealth = addedHealth;
            CurrentCopies = currentCopies;
            UpgradeCost = upgradeCost;
        }
    }
}
