/*
 * Shows lane selection while a card hover is on a lane-view entity. Whenever the hover appears or
 * disappears, the lane is set as selected only if the hovered card sits in a friendly slot and has
 * placement type Lane. Every other case turns the selection off, including a removed hover, a
 * missing slot or another placement type.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Domain.Model;
using Entitas;

namespace Game.Lane {
    public class RenderLaneSelectionEffectSystem : ReactiveSystem<GameEntity> {
        private readonly IGroup<GameEntity> _slotGroup;

        public RenderLaneSelectionEffectSystem(Contexts contexts) : base(contexts.game) {
            _slotGroup = contexts.game.GetGroup(GameMatcher.Slot);
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context) {
            return context.CreateCollector(GameMatcher.CardHover, GroupEvent.AddedOrRemoved);
        }

        protected override bool Filter(GameEntity entity) {
            // Entities without a lane view have nothing to draw, so they are dropped from the
            // batch.
            return entity.hasLaneView;
        }

        protected override void Execute(List<GameEntity> entities) {
            foreach (GameEntity entity in entities) {
                bool laneSelected = false;
                if (entity.hasCardHover) {
                    CardHoverComponent cardHover = entity.cardHover;
                    GameEntity card = _slotGroup.GetEntities().FirstOrDefault(e => !e.isEnemy && e.slot.Position == cardHover.CardIndex);
                    laneSelected = card != null && card.slot.Unit.GetStats().PlacementType == PlacementType.Lane;
                }
                entity.laneView.View.SetSelected(laneSelected);
            }
        }
    }
}
