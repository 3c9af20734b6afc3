/*
 * Groups the lane input systems so they execute in the order added: hover, hover exit, then
 * selection. Only the selection system needs the entity factory and the user repository.
 */
using Entitas;

namespace Game.Input {
    public sealed class LaneInputSystems : Feature {
        public LaneInputSystems(Contexts contexts,
                                Assets.Scripts.Game.Factory.IEntityFactory entityFactory,
                                Assets.Scripts.Domain.Repository.IUserRepository userRepository) {
            Add(new LaneHoverInputSystem(contexts));
            Add(new LaneHoverExitSystem(contexts));
            Add(new LaneSelectedInputSystem(contexts, entityFactory, userRepository));
        }
    }
}
