/*
 * Mood flags for a hero; as computed from player health, they are never both true.
 */
namespace Game.Hero
{
    [Game]
    public sealed class HeroAnimationParametersComponent : Entitas.IComponent
    {
        public bool IsHappy;
        public bool IsAngry;
    }
}
