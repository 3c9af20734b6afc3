/*
 * Card selection actions: initialize, and react to a collection or deck card code.
 */
namespace Assets.Scripts.Ui.Screens.CardSelection
{
    public interface ICardSelectionActions
    {
        void Initialize();

        void CollectionCardSelected(string code);

        void DeckCardSelected(string code);
    }
}
