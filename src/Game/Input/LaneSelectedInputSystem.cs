/*
 * Turns lane-selection input entities into card plays. For each collected input, it finds the
 * friendly slot whose position matches the input's slot. It then asks the entity factory to try
 * playing that slot's unit with its code, its cost, and the chosen lane and lane position, on
 * behalf of the user loaded at construction. Every processed input is flagged for destruction, and
 * afterwards every lane loses its card hover.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Game.Factory;
using Domain.Model;
using DeterministicSimulation;
using Entitas;

namespace Game.Input {
    /// <summary>
    /// Input-context component: LaneNumber and LanePosition say where to place the unit, and Slot
    /// says which friendly slot supplies it.
    /// </summary>
    [InputAttribute]
    public sealed class LaneSelectedComponent : IComponent {
        public int LaneNumber;
        public fint LanePosition;
        public int Slot;
    }

    public class LaneSelectedInputSystem : ReactiveSystem<InputEntity> {
        private readonly IGroup<GameEntity> _slotsGroup;
        private readonly IGroup<GameEntity> _lanesGroup;
        private readonly IEntityFactory _entityFactory;
        private readonly User _user;

        public LaneSelectedInputSystem(Contexts contexts,
                                       IEntityFactory entityFactory,
                                       IUserRepository userRepository) : base(contexts.input) {
            _slotsGroup = contexts.game.GetGroup(GameMatcher.Slot);
            _lanesGroup = contexts.game.GetGroup(GameMatcher.Lane);
            _entityFactory = entityFactory;
            // The user is fetched once here and reused for every play this system makes.
            _user = userRepository.Get();
        }

        protected override Collector<InputEntity> GetTrigger(IContext<InputEntity> context) {
            return context.CreateCollector(InputMatcher.LaneSelected, GroupEvent.Added);
        }

        protected override bool Filter(InputEntity entity) {
            return entity.hasLaneSelected;
        }

        protected override void Execute(List<InputEntity> entities) {
            // Slots and lanes are read once per batch and shared by all inputs in it.
            GameEntity[] slots = _slotsGroup.GetEntities();
            GameEntity[] lanes = _lanesGroup.GetEntities();
            foreach (InputEntity entity in entities) {
                ProcessInput(entity.laneSelected, slots);
                entity.isDestroying = true;
            }
            // Removing CardHover triggers the AddedOrRemoved collectors of the lane render and
            // radial systems, which then clear the lane effects.
            DeselectAllLanes(lanes);
        }

        private void ProcessInput(LaneSelectedComponent input, GameEntity[] slots) {
            GameEntity slotEntity = slots.FirstOrDefault(entity => !entity.isEnemy && entity.slot.Position == input.Slot);
            // When no friendly slot matches, nothing is played, but Execute still destroys the
            // input.
            if (slotEntity == null) {
                return;
            }
            IUnit unit = slotEntity.slot.Unit;
            string unitCode = unit.GetCode();
            int cost = unit.GetStats().Cost;
            // Whether the play actually happens is decided by TryPlayCard; no result is checked
            // here.
            _entityFactory.TryPlayCard(unitCode, 
                                       cost, 
                                       input.Slot, 
                                       input.LaneNumber, 
                                       input.LanePosition, 
                                       false, 
                                       _user.UserId);
        }

        private void DeselectAllLanes(GameEntity[] lanes) {
            foreach (GameEntity lane in lanes) {
                if (lane.hasCardHover) {
                    lane.RemoveCardHover();
                }
            }
        }
    }
}
