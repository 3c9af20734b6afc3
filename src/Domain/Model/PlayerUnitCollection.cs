/*
 * Ties a deck to the player's unit collection and keeps the two in step. Deck slots are always
 * built through the collection's CreateUnitSlot. When a collection unit changes, any deck slot
 * holding a unit with the same code is rebuilt so the deck matches.
 */
using Assets.Scripts.Domain.Model;

namespace Domain.Model
{
    public class PlayerUnitCollection : IPlayerUnitCollection
    {
        private readonly IDeck _deck;
        private readonly IUnitCollection _unitCollection;

        public PlayerUnitCollection(IDeck deck, IUnitCollection unitCollection)
        {
            _deck = deck;
            _unitCollection = unitCollection;
        }

        public IDeck GetDeck()
        {
            return _deck;
        }

        public IUnitCollection GetUnitCollection()
        {
            return _unitCollection;
        }

        /// <summary>
        /// Creates the slot from the collection, then places it at its position in the deck,
        /// overwriting any slot already there.
        /// </summary>
        public void ChangeDeckUnit(int position, string unitCode)
        {
            UnitSlot unitSlot = _unitCollection.CreateUnitSlot(position, unitCode);
            _deck.ChangeUnit(unitSlot);
        }

        /// <summary>
        /// The collection is updated first, and the deck slot is rebuilt afterwards from that
        /// updated collection.
        /// </summary>
        public void ChangeCollectionUnit(IUnit unit)
        {
            _unitCollection.SetUnit(unit);
            RefreshUnitInDeck(unit);
        }

        /// <summary>
        /// Scans every deck slot for a matching unit code. If several match, the position of the
        /// last one is kept.
        /// </summary>
        private void RefreshUnitInDeck(IUnit unit)
        {
            var unitsSlots = _deck.GetUnitsSlots();
            var unitPositionInDeck = -1;
            for (int i = 0; i < unitsSlots.Count; i++)
            {
                if (unitsSlots[i].Unit.GetCode() == unit.GetCode())
                {
                    unitPositionInDeck = unitsSlots[i].Position;
                }
            }
            // -1 means no match, so a unit not in the deck leaves the deck unchanged.
            if (unitPositionInDeck >= 0)
            {
                var unitSlot = _unitCollection.CreateUnitSlot(unitPositionInDeck, unit.GetCode());
                _deck.ChangeUnit(unitSlot);
            }
        }
    }
}
