using DeterministicSimulation;
using Entitas;

namespace Game.Specials.Tackle
{
    /// <summary>
    /// Multiplies velocity each execute; ResetVelocitySystem restores the base speed first, so it
    /// does not compound while Tackle stays on.
    /// </summary>
    public class ApplyTackleVelocitySystem : IExecuteSystem
    {
        private readonly IGroup<GameEntity> _tackleGroup;

        public ApplyTackleVelocitySystem(Contexts contexts)
        {
            _tackleGroup = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.Tackle, GameMatcher.Velocity));
        }

        public void Execute()
        {
            foreach (GameEntity tackleEntity in _tackleGroup.GetEntities())
            {
                tackleEntity.ReplaceVelocity(tackleEntity.velocity.Value * tackleEntity.tackle.VelocityMultiplier);
            }
        }
    }
}
