/*
 * Unit rarity tiers from Normal to Legendary, paired with a level to look up upgrade definitions.
 */
namespace Assets.Scripts.Domain.Model
{
    public enum RarityType
    {
        Normal,
        Rare,
        Epic,
        Legendary
    }
}
