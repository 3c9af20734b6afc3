namespace Game.Arena
{
    /// <summary>
    /// The battlefield's view: it shows the two players' heroes.
    /// </summary>
    public interface IArenaView
    {
        void SetPlayerHero(string heroName);

        void SetOpponentHero(string heroName);
    }
}
