/*
 * Validates and carries out card-play requests. For each TryPlayCard it finds the requesting
 * side's gem entity. Only if the gems cover the cost and the chosen slot's cooldown has finished
 * does it ask the entity factory to play the card, deduct the cost, restart the slot cooldown and
 * draw a new unit into the slot. Side matching throughout uses each entity's isEnemy flag. The
 * request entity is flagged for destruction either way, so a rejected play is not retried.
 */
using Assets.Scripts.Game.Factory;
using Assets.Scripts.Game.TryPlayCard;
using DeterministicSimulation;
using Entitas;
using System.Collections.Generic;
using System.Linq;

namespace Game.TryPlayCard
{
    public class TryPlayCardSystem : ReactiveSystem<GameEntity>
    {
        /// <summary>
        /// The groups are created once here and stay live as entities gain or lose the matched
        /// components.
        /// </summary>
        private readonly IGroup<GameEntity> _playerGems;
        private readonly IGroup<GameEntity> _slots;
        private readonly IGroup<GameEntity> _decks;
        private readonly IEntityFactory _entityFactory;

        public TryPlayCardSystem(Contexts contexts, IEntityFactory entityFactory) : base(contexts.game)
        {
            _playerGems = contexts.game.GetGroup(GameMatcher.PlayerGem);
            _slots = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.Slot, GameMatcher.SlotCoolDown));
            _decks = contexts.game.GetGroup(GameMatcher.Deck);
            _entityFactory = entityFactory;
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.TryPlayCard.Added());
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasTryPlayCard;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (GameEntity entity in entities)
            {
                TryPlayCardComponent tryPlayCard = entity.tryPlayCard;
                GameEntity energyEntity = GetEnergyEntity(tryPlayCard.IsEnemy);
                fint cost = fint.CreateFromInt(tryPlayCard.Cost);
                // For example, 5 gems and a cost of 3 with a ready slot leave 2 gems. With 2 gems
                // and a cost of 3, the request is rejected without touching the slot.
                if (energyEntity.playerGem.Value >= cost && CheckCoolDown(tryPlayCard.SlotPosition, tryPlayCard.IsEnemy))
                {
                    _entityFactory.PlayCardAction(tryPlayCard.CardCode, tryPlayCard.IsEnemy, tryPlayCard.LaneNumber, tryPlayCard.Position, tryPlayCard.UserId);
                    energyEntity.ReplacePlayerGem(energyEntity.playerGem.Value - cost);
                    ResetSlotCoolDown(tryPlayCard.SlotPosition, tryPlayCard.IsEnemy);
                    ChangeSlotUnit(tryPlayCard.SlotPosition, tryPlayCard.IsEnemy);
                    // Set on the component directly, without a Replace, so no reactive system sees
                    // this change.
                    tryPlayCard.Success = true;
                }

                entity.isDestroying = true;
            }
        }

        /// <summary>
        /// Returns the slot's current unit to the side's unit provider before drawing the next one,
        /// so whether the same unit can come straight back depends on the provider strategy. Only
        /// the first matching slot is changed. This lookup matches on slot.Position, while the
        /// cooldown lookups use SlotCoolDown.SlotPosition.
        /// </summary>
        private void ChangeSlotUnit(int slotPosition, bool isEnemy)
        {
            foreach (GameEntity slot in _slots.GetEntities())
            {
                if (slot.isEnemy == isEnemy && slot.slot.Position == slotPosition)
                {
                    var unitProvider = GetUnitProvider(isEnemy);
                    unitProvider.Add(slot.slot.Unit);
                    var unit = unitProvider.Get();
                    slot.ReplaceSlot(slotPosition, unit);
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the strategy of the first deck whose side matches; if no deck matches, it
        /// throws.
        /// </summary>
        private Domain.Model.IUnitProviderStrategy GetUnitProvider(bool isEnemy)
        {
            foreach (GameEntity deckEntity in _decks.GetEntities())
            {
                if (deckEntity.isEnemy == isEnemy)
                {
                    return deckEntity.deck.UnitProviderStrategy;
                }
            }

            throw new System.Exception("The player deck doesn't exist!");
        }

        /// <summary>
        /// Sets CurrentCoolDown back to the full CoolDown, which makes SlotCoolDownSystem start
        /// counting it down again. For example, with CoolDown 3, steps must add up to 3 before this
        /// slot passes CheckCoolDown again.
        /// </summary>
        private void ResetSlotCoolDown(int slotPosition, bool isEnemy)
        {
            foreach (GameEntity slot in _slots.GetEntities())
            {
                if (slot.isEnemy == isEnemy && slot.slotCoolDown.SlotPosition == slotPosition)
                {
                    slot.ReplaceSlotCoolDown(
                    slotPosition,
                    slot.slotCoolDown.CoolDown,
                    slot.slotCoolDown.CoolDown);
                }
            }
        }

        /// <summary>
        /// FirstOrDefault returns the first gem entity of the given side, or null when there is
        /// none.
        /// </summary>
        private GameEntity GetEnergyEntity(bool isEnemy)
        {
            return _playerGems.GetEntities().FirstOrDefault(entity => entity.isEnemy == isEnemy);
        }

        /// <summary>
        /// True when any slot of the side at that position has CurrentCoolDown at zero or below. No
        /// matching slot means false, so a request for an unknown slot is rejected.
        /// </summary>
        private bool CheckCoolDown(int slotPosition, bool isEnemy)
        {
            foreach (GameEntity slot in _slots.GetEntities())
            {
                if (slot.isEnemy == isEnemy && slot.slotCoolDown.SlotPosition == slotPosition &&
                    slot.slotCoolDown.CurrentCoolDown <= fint.zero)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
