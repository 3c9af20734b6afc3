/*
 * Tells whether a source entity collides with a target entity.
 */
namespace Assets.Scripts.Game.Collision
{
    public interface ICollisionChecker
    {
        bool CheckCollision(GameEntity sourceEntity, GameEntity targetEntity);
    }
}
