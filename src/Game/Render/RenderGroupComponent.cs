/*
 * Lets a game entity hold a render group for tinting and depth ordering.
 */
using Entitas;

namespace Game.Render
{
	[Game]
	public sealed class RenderGroupComponent : IComponent
	{
		public IRenderGroup Group;
	}
}
