/*
 * Each execution pairs every active source that has position, range and lane with every active
 * target that has position, size and lane. It keeps the pairs in the same lane that the injected
 * checker reports as overlapping, and stores them on the source as collision info. A source with
 * no overlaps keeps whatever collision info it already had, because this system only replaces the
 * component and never removes it.
 */
using System.Collections.Generic;
using Entitas;

namespace Assets.Scripts.Game.Collision
{
	public class CollisionSystem : IExecuteSystem
	{
		private readonly ICollisionChecker _collisionChecker;
		private readonly IGroup<GameEntity> _collisionSources;
		private readonly IGroup<GameEntity> _collisionTargets;

		public CollisionSystem(Contexts contexts, ICollisionChecker collisionChecker)
		{
			_collisionChecker = collisionChecker;
			_collisionSources = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.Position, GameMatcher.Range, GameMatcher.LaneNumber, GameMatcher.Active));
			_collisionTargets = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.Position, GameMatcher.Size, GameMatcher.LaneNumber, GameMatcher.Active));
		}

		public void Execute()
		{
			foreach (var source in _collisionSources.GetEntities())
			{
				var collisions = new List<GameEntity>();
				foreach (var target in _collisionTargets.GetEntities())
				{
					// The lane test runs first, so the checker is only consulted for entities that
					// share a lane.
					if (source.laneNumber.Lane == target.laneNumber.Lane && _collisionChecker.CheckCollision(source, target))
					{
						collisions.Add(target);
					}
				}

				if (collisions.Count > 0)
				{
					source.ReplaceCollisionInfo(collisions);
				}
			}
		}
	}
}
