/*
 * Removes the HealthBar component from every entity when MatchEnded is added, and again on
 * teardown.
 */
using System.Collections.Generic;
using Entitas;

namespace Game.MatchTermination {
    public class RemoveAllHealthBarsOnMatchFinishSystem : ReactiveSystem<GameEntity>, ITearDownSystem {
        private readonly IGroup<GameEntity> _healthBarGroup;

        public RemoveAllHealthBarsOnMatchFinishSystem(Contexts contexts) : base(contexts.game) {
            _healthBarGroup = contexts.game.GetGroup(GameMatcher.HealthBar);
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context) {
            return context.CreateCollector(GameMatcher.MatchEnded, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity) {
            return entity.hasMatchEnded;
        }

        protected override void Execute(List<GameEntity> entities) {
            RemoveHealthBars();
        }

        public void TearDown() {
            RemoveHealthBars();
        }

        private void RemoveHealthBars() {
            // GetEntities returns an array, so entities leaving the group as their component is
            // removed do not disturb this loop.
            foreach (GameEntity healthBarEntity in _healthBarGroup.GetEntities()) {
                healthBarEntity.RemoveHealthBar();
            }
        }
    }
}
