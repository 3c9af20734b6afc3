/*
 * Places each viewed entity inside its lane in local space. It reacts when an entity has View,
 * LaneNumber and Position together. It looks up the lane view through the lanes component on the
 * game context, turns the position into a fraction of the lane length, and lets the lane view map
 * that fraction to coordinates.
 */
using Assets.Scripts.Extensions;
using Entitas;
using UnityEngine;

namespace Assets.Scripts.Game.View
{
    public class RenderPositionInLaneSystem : ReactiveSystem<GameEntity>
    {
        private readonly int _laneLength;
        private readonly GameContext _context;

        public RenderPositionInLaneSystem(Contexts contexts, int laneLength) : base(contexts.game)
        {
            _context = contexts.game;
            _laneLength = laneLength;
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(Matcher<GameEntity>.AllOf(
                GameMatcher.View, 
                GameMatcher.LaneNumber, 
                GameMatcher.Position
            ), GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity)
        {
            return true;
        }

        protected override void Execute(System.Collections.Generic.List<GameEntity> entities)
        {
            foreach (var entity in entities)
            {
                var lane = _context.lanes.Lanes[entity.laneNumber.Lane].laneView.View;
                var laneOffset = 0f;
                // The object's current world height becomes the new local Y, so the height it
                // already has is kept.
                var spawnHeightPosition = entity.view.GameObject.transform.position.y;
                // Position divided by lane length gives the fraction along the lane: with a lane
                // length of 100, position 25 becomes 0.25, which the lane view maps to the local
                // Z.
                var position = lane.GetPositionForPercentage(entity.position.Value.ToFloat() / _laneLength);
                // Entities without a lane offset stay at local X 0.
                if (entity.hasLaneOffset)
                {
                    laneOffset = lane.GetOffsetForPercentage(entity.laneOffset.Percentage);
                }
                entity.view.GameObject.transform.localPosition = new Vector3(laneOffset, spawnHeightPosition, position);
            }
        }
    }
}
