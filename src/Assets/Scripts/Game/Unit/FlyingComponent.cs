/*
 * Empty flag component marking an entity as flying.
 */
namespace Assets.Scripts.Game.Unit
{
    [Game]
    public class FlyingComponent: Entitas.IComponent
    {
    }
}
