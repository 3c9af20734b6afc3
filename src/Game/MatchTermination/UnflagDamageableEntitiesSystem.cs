/*
 * When MatchEnded is added, clears the Damageable flag on every damageable entity, so that none
 * stays damageable after the result is decided.
 */
using System.Collections.Generic;
using Assets.Scripts.Utils;
using Entitas;

namespace Game.MatchTermination {
    public class UnflagDamageableEntitiesSystem : ReactiveSystem<GameEntity> {
        private readonly IGroup<GameEntity> _damageableGroup;

        public UnflagDamageableEntitiesSystem(Contexts contexts) : base(contexts.game) {
            _damageableGroup = contexts.game.GetGroup(GameMatcher.Damageable);
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context) {
            return context.CreateCollector(GameMatcher.MatchEnded, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity) {
            return entity.hasMatchEnded;
        }

        protected override void Execute(List<GameEntity> entities) {
            UnflagDamageableEntities();
        }

        private void UnflagDamageableEntities() {
            // GetEntities returns an array first, so each entity leaving the group as its flag is
            // cleared does not disturb the iteration.
            _damageableGroup.GetEntities().ForEach(damageableEntity => {
                damageableEntity.isDamageable = false;
            });
        }
    }
}
