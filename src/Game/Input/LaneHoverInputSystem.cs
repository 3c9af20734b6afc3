/*
 * Turns lane hover input into game state. For each hover event, the matching lane's card hover is
 * replaced with the event's position and slot, and every other lane loses its hover. Each input
 * event is flagged for destruction after use.
 */
using System.Collections.Generic;
using Entitas;

namespace Game.Input
{
    public class LaneHoverInputSystem : Entitas.ReactiveSystem<InputEntity>
    {
        private readonly Entitas.IGroup<GameEntity> _laneGroup;

        public LaneHoverInputSystem(Contexts contexts) : base(contexts.input)
        {
            _laneGroup = contexts.game.GetGroup(GameMatcher.Lane);
        }

        protected override Entitas.Collector<InputEntity> GetTrigger(Entitas.IContext<InputEntity> context)
        {
            return context.CreateCollector(InputMatcher.LaneHover.Added());
        }

        protected override bool Filter(InputEntity entity)
        {
            return entity.hasLaneHover;
        }

        protected override void Execute(List<InputEntity> entities)
        {
            // The lanes are fetched once per batch; with several events, the last one wins because
            // each pass clears the other lanes.
            var lanes = _laneGroup.GetEntities();
            foreach (var entity in entities)
            {
                HighlightLanes(lanes, entity.laneHover);
                entity.isDestroying = true;
            }
        }

        private void HighlightLanes(GameEntity[] lanes, LaneHoverComponent input)
        {
            var laneNumber = input.LaneNumber;
            foreach (var lane in lanes)
            {
                // If no lane has the event's number, every existing hover is cleared.
                if (lane.lane.Number == laneNumber)
                {
                    lane.ReplaceCardHover(input.Position, input.SlotIndex);
                }
                else if (lane.hasCardHover)
                {
                    lane.RemoveCardHover();
                }
            }
        }
    }
}
