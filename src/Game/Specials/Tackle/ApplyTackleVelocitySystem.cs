using DeterministicSimulation;
using Entitas;

namespace Game.Specials.Tackle
{
    /// <summary>
    /// Multiplies velocity each execute, so it compounds every frame until Tackle is removed.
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
