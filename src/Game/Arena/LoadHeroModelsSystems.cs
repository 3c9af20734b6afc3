/*
 * When an entity gains an ArenaView component, asks that view to load the fixed player and
 * opponent hero models named by the two constants.
 */
using System.Collections.Generic;
using Entitas;

namespace Game.Arena
{
	public class LoadHeroModelsSystems : ReactiveSystem<GameEntity>
	{

		private const string PlayerHero = "hector";
		private const string OpponentHero = "Bonzo";
		
		public LoadHeroModelsSystems(Contexts contexts) : base(contexts.game)
		{
		}

		protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
		{
			return context.CreateCollector(
				GameMatcher.ArenaView
			);
		}

		protected override bool Filter(GameEntity entity)
		{
			return entity.hasArenaView;
		}

		protected override void Execute(List<GameEntity> entities)
		{
			// Every view collected in this pass gets both heroes. A view replaced later is
			// collected again, creating further hero entities.
			for (var i = 0; i < entities.Count; i++)
			{
				var arenaView = entities[i].arenaView.View;
				arenaView.SetPlayerHero(PlayerHero);
				arenaView.SetOpponentHero(OpponentHero);
			}
		}
	}
}
