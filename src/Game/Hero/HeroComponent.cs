/*
 * Flag component marking hero entities that receive mood animation parameters.
 */
namespace Game.Hero
{
    [Game]
    public sealed class HeroComponent : Entitas.IComponent
    {
    }
}
