/*
 * Keeps RadialLaneSelection in step with CardHover on game entities. While a hover exists, it
 * looks up the friendly slot at the hover's card index. If that unit's placement type is Position,
 * it sets a radial selection from the unit's affected radius and the hover position. When the
 * hover is gone, any radial selection is removed. A hover over a card with another placement type,
 * or with no matching slot, leaves any existing radial selection unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Domain.Model;
using Entitas;

namespace Game.Lane {
    public class AddOrRemoveRadialLaneSelectionSystem : ReactiveSystem<GameEntity> {
        private readonly IGroup<GameEntity> _slotGroup;

        public AddOrRemoveRadialLaneSelectionSystem(Contexts contexts) : base(contexts.game) {
            _slotGroup = contexts.game.GetGroup(GameMatcher.Slot);
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context) {
            return context.CreateCollector(GameMatcher.CardHover, GroupEvent.AddedOrRemoved);
        }

        protected override bool Filter(GameEntity entity) {
            return true;
        }

        protected override void Execute(List<GameEntity> entities) {
            foreach (GameEntity entity in entities) {
                if (entity.hasCardHover) {
                    CardHoverComponent cardHover = entity.cardHover;
                    GameEntity card = _slotGroup.GetEntities().FirstOrDefault(e => !e.isEnemy && e.slot.Position == cardHover.CardIndex);
                    if (card != null) {
                        PlacementType cardPlacementType = card.slot.Unit.GetStats().PlacementType;
                        if (cardPlacementType == PlacementType.Position) {
                            entity.ReplaceRadialLaneSelection(card.slot.Unit.GetStats().AffectedRadius, cardHover.Position);
                        }
                    }
                } else if (entity.hasRadialLaneSelection) {
                    entity.RemoveRadialLaneSelection();
                }
            }
        }
    }
}
