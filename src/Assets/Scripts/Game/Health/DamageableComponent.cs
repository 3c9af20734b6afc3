/*
 * Flag components marking entities that can take damage and entities that are dying.
 */
namespace Assets.Scripts.Game.Health
{
    [Game]
    public sealed class DamageableComponent : Entitas.IComponent
    {
    }
}
namespace Game.Health
{
    [Game]
    public sealed class DyingComponent : Entitas.IComponent
    {
    }
}
