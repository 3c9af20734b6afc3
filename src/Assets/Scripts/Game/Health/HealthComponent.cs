/*
 * Current and maximum health of an entity, both as whole numbers.
 */
namespace Assets.Scripts.Game.Health
{
    [Game]
    public sealed class HealthComponent : Entitas.IComponent
    {
        public int Value;
        public int MaxHealth;
    }
}
