using Entitas;

namespace Assets.Scripts.Game.Player {
    /// <summary>
    /// Marks an entity as a player, with its id.
    /// </summary>
    [Game]
    public class PlayerComponent : IComponent
    {
        public string Id;
    }
}
