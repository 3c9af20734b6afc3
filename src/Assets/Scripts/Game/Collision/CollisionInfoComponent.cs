/*
 * Holds the targets a source was found overlapping; CollisionSystem replaces it whenever at least
 * one target overlaps.
 */
using System.Collections.Generic;
using Entitas;

namespace Assets.Scripts.Game.Collision
{
	[Game]
	public sealed class CollisionInfoComponent : IComponent
	{
		public List<GameEntity> Collisions;
	}
}
