/*
 * Flag component marking the entity that represents the arena.
 */
namespace Game.Arena
{
	[Game]
	public sealed class ArenaComponent : Entitas.IComponent
	{
		
	}
}
