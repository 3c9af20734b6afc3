/*
 * Parents each game entity that gains both a view and a lane number under the GameObject of its
 * lane, which it finds in the unique lanes dictionary by that lane number. The view keeps its
 * local position and has its local rotation zeroed.
 */
using System.Collections.Generic;
using Assets.Scripts.Extensions;
using Entitas;
using UnityEngine;

namespace Assets.Scripts.Game.Lane {
    public class AddViewInLaneSystem : ReactiveSystem<GameEntity> {
        private readonly GameContext _context;

        public AddViewInLaneSystem(Contexts contexts) : base(contexts.game) {
            _context = contexts.game;
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context) {
            return context.CreateCollector(Matcher<GameEntity>.AllOf(GameMatcher.View, GameMatcher.LaneNumber), GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity) {
            return true;
        }

        protected override void Execute(List<GameEntity> entities) {
            foreach (GameEntity entity in entities) {
                // Setting transform.parent keeps the world position, so the local position is
                // saved first and written back. Without this, the view's old local coordinates
                // would become relative to the world rather than to the lane.
                Vector3 localPosition = entity.view.GameObject.transform.localPosition;
                entity.view.GameObject.transform.parent = _context.lanes.Lanes[entity.laneNumber.Lane].view.GameObject.transform;
                entity.view.GameObject.transform.localPosition = localPosition;
                entity.view.GameObject.transform.localEulerAngles = Vector3.zero;
            }
        }
    }
}
