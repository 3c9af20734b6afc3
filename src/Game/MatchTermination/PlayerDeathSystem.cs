/*
 * Ends the match when players run out of health. Whenever Health is added to a player, it counts
 * the collected players at or below zero. One death gives Win if that player was an enemy and Lose
 * otherwise, while two or more deaths in the same batch give Draw. Once MatchEnded exists, nothing
 * further is done.
 */
using System.Collections.Generic;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Extensions;
using Entitas;

namespace Game.MatchTermination {
    public class PlayerDeathSystem : ReactiveSystem<GameEntity> {
        private readonly GameContext _gameContext;

        public PlayerDeathSystem(Contexts contexts) : base(contexts.game) {
            _gameContext = contexts.game;
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context) {
            return context.CreateCollector(GameMatcher.Health, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity) {
            return entity.hasHealth && entity.hasPlayer;
        }

        protected override void Execute(List<GameEntity> entities) {
            if (_gameContext.hasMatchEnded) {
                return;
            }
            int playerDeathCount = 0;
            bool deadPlayerIsEnemy = false;
            for (int i = 0; i < entities.Count; i++) {
                GameEntity entity = entities[i];
                if (entity.health.Value <= 0) {
                    playerDeathCount++;
                    // Only the last dead player's side is kept, which matters only when exactly
                    // one player died.
                    deadPlayerIsEnemy = entity.isEnemy;
                }
            }


            ResolveMatchResult(playerDeathCount, deadPlayerIsEnemy);
        }

        private void ResolveMatchResult(int playerDeathCount, bool isDeadPlayerEnemy) {
            if (playerDeathCount == 1) {
                _gameContext.SetMatchEnded(isDeadPlayerEnemy ? MatchResult.Win : MatchResult.Lose, GetRemainingTime());
            } else if (playerDeathCount > 1) {
                _gameContext.SetMatchEnded(MatchResult.Draw, GetRemainingTime());
            }
        }

        private int GetRemainingTime() {
            // Falls back to 0 seconds when there is no RemainingTime component.
            return _gameContext.hasRemainingTime ? _gameContext.remainingTime.RemainingSeconds : 0;
        }
    }
}
