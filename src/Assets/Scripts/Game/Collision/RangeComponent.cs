/*
 * Signed reach of a collision source along the lane; its sign picks the side that CollisionChecker
 * covers.
 */
using DeterministicSimulation;
using Entitas;

namespace Assets.Scripts.Game.Collision
{
	[Game]
	public sealed class RangeComponent : IComponent
	{
		public fint Range;
	}
}
