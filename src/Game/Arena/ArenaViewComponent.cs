/*
 * Holds the arena's view interface so systems can load hero models into it.
 */
namespace Game.Arena
{
	[Game]
	public sealed class ArenaViewComponent : Entitas.IComponent
	{
		public IArenaView View;
	}
}
