/*
 * Advances fixed-point positions once per simulation step. Each entity collected by the step
 * trigger passes its fixed delta time to MoveEntity, which scans every entity that has velocity,
 * position and action. If several step entities arrive in one batch, movement is applied once for
 * each of them.
 */
using System.Collections.Generic;
using DeterministicSimulation;
using Entitas;

namespace Assets.Scripts.Game.Movement {
    /// <summary>
    /// On each step, moves units that are in the Walk action along their velocity.
    /// </summary>
    public class MovementSystem : ReactiveSystem<GameEntity> {
        private readonly IGroup<GameEntity> _group;

        public MovementSystem(Contexts contexts) : base(contexts.game) {
            _group = contexts.game.GetGroup(
                Matcher<GameEntity>.AllOf(GameMatcher.Velocity, 
                                          GameMatcher.Position,
                                          GameMatcher.Action));
        }

        /// <summary>
        /// All arithmetic is fint, so the result is deterministic. For example, position 10 with
        /// velocity 2 and delta 0.5 becomes 11. Entities in any action other than Walk keep their
        /// position.
        /// </summary>
        private void MoveEntity(fint delta) {
            foreach (var e in _group.GetEntities()) {
                if (e.action.Action == Unit.Action.Walk) {
                    e.ReplacePosition(e.position.Value + e.velocity.Value * delta);
                }
            }
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context) {
            return context.CreateCollector(GameMatcher.Step, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity) {
            return true;
        }

        protected override void Execute(List<GameEntity> entities) {
            foreach (GameEntity entity in entities) {
                MoveEntity(entity.step.FixedDeltaTime);
            }
        }
    }
}
