/*
 * Decides whether a source's signed range overlaps a target's extent along the lane, and an entity
 * never collides with itself. The source covers the span between its position and position plus
 * range, and the target covers its position plus or minus half its size.
 */
using DeterministicSimulation;
using Entitas;

namespace Assets.Scripts.Game.Collision
{
	public class CollisionChecker : ICollisionChecker
	{
		public bool CheckCollision(GameEntity source, GameEntity target)
		{
			if (source == target)
            {
                return false;
            }
            var sourcePosition = source.position.Value;
			var sourceRange = source.range.Range;

			var targetPosition = target.position.Value;
			var targetHalfSize = target.size.Size * fint.half;

			// Example: position 10 and range -3 give start 7 and end 10. A target at 6 with size 4
			// spans 4 to 8, so the check returns true.
			var collisionRangeEnd = sourceRange.raw > 0 ? sourcePosition + sourceRange : sourcePosition;
			var collisionRangeStart =  sourceRange.raw < 0 ? sourcePosition + sourceRange : sourcePosition;

			return collisionRangeEnd >= targetPosition - targetHalfSize && collisionRangeStart <= targetPosition + targetHalfSize;
		}
	}
}
