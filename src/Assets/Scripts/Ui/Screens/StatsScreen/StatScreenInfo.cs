/*
 * Carries the card to show, and whether it is already in the deck, to the stats screen through
 * SetData.
 */
using Assets.Scripts.Ui.Models;

namespace Assets.Scripts.Ui.Screens.StatsScreen
{
    public class StatScreenInfo
    {
        public CardModel Model;
        public bool IsInDeck;

        public StatScreenInfo(CardModel model, bool isInDeck)
        {
            Model = model;
            IsInDeck = isInDeck;
        }
    }
}
