/*
 * Orders unit render groups by depth whenever a unit's RenderGroup is added. Although the trigger
 * is the new entity, the pass sorts every active unit in the RenderGroup group. This keeps the z
 * order of all units consistent with each other.
 */
using System;
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace Game.View
{
    public class AddProjectionZSystem : ReactiveSystem<GameEntity>
    {
        private const float ZOrderDelta = 0.4f;
        private readonly IGroup<GameEntity> _group;

        public AddProjectionZSystem(Contexts contexts) : base(contexts.game)
        {
            _group = contexts.game.GetGroup(GameMatcher.RenderGroup);
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.RenderGroup, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.isUnit && entity.hasView && entity.hasRenderGroup;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            var groupEntities = _group.GetEntities();
            // Only units whose GameObject is active are ranked, which leaves out prewarmed pooled
            // instances.
            groupEntities = Array.FindAll(groupEntities, x => x.isUnit && x.view.GameObject.activeSelf);
            // Sorts by descending world Z: the unit farthest along Z comes first and gets the
            // lowest order.
            Array.Sort(groupEntities, (entity1, entity2) =>
            {
                var entityOneZPos = entity1.view.GameObject.transform.position.z;
                var entityTwoZPos = entity2.view.GameObject.transform.position.z;
                return Math.Sign(entityTwoZPos - entityOneZPos);
            });

            for (int index = 0, length = groupEntities.Length; index < length; index++)
            {
                var entity = groupEntities[index];
                // Orders start at 1 and grow by 0.4 per rank, so three units get 1, 1.4 and 1.8.
                entity.renderGroup.Group.SetZOrder(1 + index*ZOrderDelta);
            }
        }
    }
}
