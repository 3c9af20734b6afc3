/*
 * Draws or hides the radial selection on lane views whenever RadialLaneSelection is added or
 * removed. It turns the fint radius and the hover position into fractions of the lane length given
 * at construction. LaneView then scales those fractions back to its own length.
 */
using System.Collections.Generic;
using DeterministicSimulation;
using Entitas;

namespace Game.Lane {
    public class RenderRadialLaneSelectionEffectSystem : ReactiveSystem<GameEntity> {
        private readonly fint _laneLength;

        public RenderRadialLaneSelectionEffectSystem(Contexts contexts, fint laneLength) : base(contexts.game) {
            _laneLength = laneLength;
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context) {
            return context.CreateCollector(GameMatcher.RadialLaneSelection, GroupEvent.AddedOrRemoved);
        }

        protected override bool Filter(GameEntity entity) {
            return entity.hasLaneView;
        }

        protected override void Execute(List<GameEntity> entities) {
            foreach (GameEntity entity in entities) {
                ILaneView lane = entity.laneView.View;
                if (entity.hasCardHover) {
                    CardHoverComponent cardHover = entity.cardHover;
                    // With lane length 10, a radius of 2 becomes 0.2 and a hover position of 5
                    // becomes 0.5. The position comes from the hover, not from
                    // RadialLaneSelection.
                    float radius = (entity.radialLaneSelection.Radius / _laneLength).ToFloat();
                    float positionPercentage = (cardHover.Position / _laneLength).ToFloat();
                    lane.DrawRadialSelectionEffect(radius, positionPercentage);
                } else {
                    lane.HideRadialSelectionEffect();
                }
            }
        }
    }
}
