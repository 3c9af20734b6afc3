/*
 * Full extent of a collision target along the lane; CollisionChecker uses half on each side.
 */
using DeterministicSimulation;
using Entitas;

namespace Assets.Scripts.Game.Collision
{
	[Game]
	public sealed class SizeComponent : IComponent
	{
		public fint Size;
	}
}
