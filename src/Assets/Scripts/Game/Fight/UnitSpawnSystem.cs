/*
 * Turns spawn requests into game entities. For each new SpawnUnit entity, it looks up the strategy
 * registered for the unit's code, applies it to the game context, and flags the request for
 * destruction. Once the match has ended, the whole batch is skipped.
 */
using System.Collections.Generic;
using Assets.Scripts.Domain.Repository;
using Entitas;

namespace Assets.Scripts.Game.Fight
{
    public class UnitSpawnSystem : Entitas.ReactiveSystem<GameEntity>
    {
        private readonly GameContext _context;
        private readonly ISpawnStrategyRepository _spawnStrategyRepository;

        public UnitSpawnSystem(Contexts contexts, ISpawnStrategyRepository spawnStrategyRepository) : base(contexts.game)
        {
            _spawnStrategyRepository = spawnStrategyRepository;
            _context = contexts.game;
        }

        protected override Entitas.Collector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.SpawnUnit.Added());
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasSpawnUnit;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            // After the match ends, the requests in this batch are neither applied nor flagged for
            // destruction here.
            if (_context.hasMatchEnded)
                return;

            foreach (var entity in entities)
            {
                var spawnUnitComponent = entity.spawnUnit;
                _spawnStrategyRepository.GetStrategy(spawnUnitComponent.Unit.GetCode()).Apply(_context, spawnUnitComponent);
                // The request is flagged only after Apply, so each request is applied once and
                // then consumed.
                entity.isDestroying = true;
            }
        }
    }
}
