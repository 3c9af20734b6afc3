/*
 * Holds one card's display state, either as a filled card built from unit data or as an empty
 * placeholder made by the parameterless constructor.
 */
namespace Assets.Scripts.Ui.Models {
    public class CardModel {
        public static readonly string EmptyName = "EmptyName";
        public static readonly string EmptyCode = "EmptyCode";

        /// <summary>
        /// True only for the placeholder; check it before reading the numbers.
        /// </summary>
        public bool Empty;
        public string Code;

        public int CurrentLevel, CurrentCopies;
        public int NextLevel, CopiesRequiredForNextLevel, CoinsRequiredForNextLevel, XpReward;

        public bool Upgradeable;
        public float DamageMultiplier, HealthMultiplier;

        public CardModel(
            string code,
            int currentLevel,
            int currentCopies,
            int coinsRequired,
            int copiesRequired,
            int xpReward,
            bool upgradeable,
            float damageMultiplier,
            float healthMultiplier) {
            Code = code;

            CurrentLevel = currentLevel;
            CurrentCopies = currentCopies;
            CopiesRequiredForNextLevel = copiesRequired;
            CoinsRequiredForNextLevel = coinsRequired;
            XpReward = xpReward;
            Upgradeable = upgradeable;
            DamageMultiplier = damageMultiplier;
            HealthMultiplier = healthMultiplier;
            
            Empty = false;
        }

        /// <summary>
        /// Only Empty and Code are set here, so every count, cost and multiplier stays 0 and a
        /// placeholder has no usable stats.
        /// </summary>
        public CardModel() {
            Empty = true;
            Code = EmptyCode;
        }
    }
}
