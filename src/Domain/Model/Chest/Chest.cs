/*
 * A chest described by a state string and a chest type, stored without validation.
 */
namespace Domain.Model.Chest
{
    public class Chest
    {
        public Chest(string chestState, ChestType chestType)
        {
            ChestState = chestState;
            ChestType = chestType;
        }

        public string ChestState { get; private set; }
        public ChestType ChestType { get; private set; }
    }
}
