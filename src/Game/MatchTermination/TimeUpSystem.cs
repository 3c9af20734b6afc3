/*
 * Ends the match as a draw with 0 seconds left once a collected RemainingTime reaches zero or
 * below. It does nothing if a MatchEnded component already exists.
 */
using System.Collections.Generic;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Extensions;
using Entitas;

namespace Game.MatchTermination {
    public class TimeUpSystem : ReactiveSystem<GameEntity> {
        private readonly GameContext _gameContext;

        public TimeUpSystem(Contexts contexts) : base(contexts.game) {
            _gameContext = contexts.game;
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context) {
            return context.CreateCollector(GameMatcher.RemainingTime, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity) {
            return entity.hasRemainingTime;
        }

        protected override void Execute(List<GameEntity> entities) {
            if (_gameContext.hasMatchEnded) {
                return;
            }
            for (int i = 0; i < entities.Count; i++) {
                GameEntity entity = entities[i];
                // The comparison is done in fint, so float rounding never decides when time is up.
                if (entity.remainingTime.RemainingTime <= DeterministicSimulation.fint.zero) {
                    _gameContext.SetMatchEnded(MatchResult.Draw, 0);
                }
            }
        }
    }
}
