/*
 * At initialization, creates one arena entity flagged isArena and carrying the resource path of
 * the battlefield asset.
 */
using Entitas;

namespace Game.Arena
{
	public class ArenaCreationSystem : IInitializeSystem
	{
		private readonly GameContext _gameContext;
		
		private const string ArenaAssetPath = "Battlefield/Battlefield";

		public ArenaCreationSystem(Contexts contexts)
		{
			_gameContext = contexts.game;
			
		}

		public void Initialize()
		{
			var arenaEntity = _gameContext.CreateEntity();
			arenaEntity.AddResource(ArenaAssetPath);
			arenaEntity.isArena = true;
		}
	}
}
