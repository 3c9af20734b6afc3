/*
 * One-off request to add a signed whole number of gems to the player on the entity's team.
 */
namespace Assets.Scripts.Game.Gem
{
    [Game]
    public sealed class GemChangeComponent : Entitas.IComponent
    {
        public int Value;
    }
}
