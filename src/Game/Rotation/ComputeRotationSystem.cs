/*
 * Points moving entities one way or the other along a single axis. When an entity is collected on
 * Velocity, a positive speed sets the rotation angle to 0 and a negative one sets it to 180. Also
 * defines the rotation component, which holds an integer angle.
 */
using System.Collections.Generic;
using DeterministicSimulation;
using Entitas;

namespace Game.Rotation
{
    public class ComputeRotationSystem : ReactiveSystem<GameEntity>
    {
        public ComputeRotationSystem(Contexts contexts) : base(contexts.game)
        {
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Velocity, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasVelocity;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            for (int i = 0; i < entities.Count; i++)
            {
                ProcessEntity(entities[i]);
            }
        }

        private void ProcessEntity(GameEntity entity)
        {
            fint velocity = entity.velocity.Value;
            // A zero velocity leaves an existing rotation unchanged and adds none if there isn't
            // one.
            if (velocity > fint.zero)
            {
                entity.ReplaceRotation(0);
            }
            else if (velocity < fint.zero)
            {
                entity.ReplaceRotation(180);
            }
        }
    }
	[Game]
	public sealed class RotationComponent : IComponent
	{
		public int Angle;
	}
}
