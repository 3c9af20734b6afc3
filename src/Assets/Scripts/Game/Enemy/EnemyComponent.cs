/*
 * Empty flag component; Entitas exposes it as isEnemy and GameMatcher.Enemy.
 */
namespace Assets.Scripts.Game.Enemy
{
    [Game]
    public sealed class EnemyComponent : Entitas.IComponent { }
}
