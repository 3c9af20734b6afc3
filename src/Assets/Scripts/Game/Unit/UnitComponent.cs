/*
 * Empty flag component marking an entity as a unit.
 */
namespace Assets.Scripts.Game.Unit
{
    [Game]
    public sealed class UnitComponent : Entitas.IComponent
    {
    }
}
