/*
 * Item metadata naming the chest type that a shop item grants; the type is set once in the
 * constructor.
 */
using Domain.Model.Chest;

namespace Domain.Model.Shop
{
    public class ChestMetaData : IItemMetaData
    {

        public ChestMetaData(ChestType chestType)
        {
            ChestType = chestType;
        }

        public ChestType ChestType
        {
            get; private set;
        }
    }
}
