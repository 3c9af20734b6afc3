namespace Assets.Scripts.Ui.Screens.SearchingOpponent
{
    /// <summary>
    /// What the player may do while waiting for an opponent.
    /// </summary>
    public interface ISearchingOpponentActions
    {
        void CancelFindBattle();
    }
}
