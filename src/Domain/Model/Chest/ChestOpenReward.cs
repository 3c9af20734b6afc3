/*
 * Result of opening a chest: the reward granted, the player's chest board after opening, and the
 * player's unit collection. All three are stored as passed, without checks.
 */
namespace Domain.Model.Chest
{
    public class ChestOpenReward
    {
        public ChestOpenReward(ChestReward chestReward, PlayerChestBoard playerChestBoard, IPlayerUnitCollection playerUnitCollection)
        {
            ChestReward = chestReward;
            PlayerChestBoard = playerChestBoard;
            PlayerUnitCollection = playerUnitCollection;
        }

        public ChestReward ChestReward { get; private set; }
        public PlayerChestBoard PlayerChestBoard { get; private set; }
        public IPlayerUnitCollection PlayerUnitCollection { get; private set; }
    }
}
