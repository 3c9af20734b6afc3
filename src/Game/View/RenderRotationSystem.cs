/*
 * Applies an entity's Rotation angle to its view as a local Y rotation. It also tilts the view's
 * first child around Z by 23 degrees. It reacts when View and Rotation are both present.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace Game.View
{
    public class RenderRotationSystem : ReactiveSystem<GameEntity>
    {
        private const float RotationZAxisInDegrees = 23;

        public RenderRotationSystem(Contexts contexts) : base(contexts.game)
        {
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(Matcher<GameEntity>.AllOf(
                GameMatcher.View,
                GameMatcher.Rotation
                ), GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasRotation && entity.hasView;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (var entity in entities)
            {
                var entityTransform = entity.view.GameObject.transform;
                entityTransform.localEulerAngles = new Vector3(0, entity.rotation.Angle, 0);
                // Views without children get only the Y rotation.
                if (entityTransform.childCount > 0)
                {
                    var childTransform = entityTransform.GetChild(0);
                    // The tilt flips sign only for an angle of exactly 180. Angle 180 gives -23,
                    // and any other angle, including 0 or 90, gives 23.
                    childTransform.localEulerAngles = new Vector3(0, 0,
                        RotationZAxisInDegrees * (entity.rotation.Angle == 180 ? -1 : 1));
                }
            }
        }
    }
}
