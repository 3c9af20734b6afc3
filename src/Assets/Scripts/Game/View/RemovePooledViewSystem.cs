/*
 * Returns the views of destroyed entities to their pools. When an entity that has View and
 * Resource gains Destroying, its GameObject is deactivated and pushed into the pool found under
 * its resource name. This is the same key AddViewSystem used to take the object, so the next
 * entity asking for that asset can reuse it.
 */
using System.Collections.Generic;
using Assets.Scripts.Domain.Repository;
using Entitas;
using UnityEngine;
using UnityEngine.Rendering;

namespace Assets.Scripts.Game.View
{
    public class RemovePooledViewSystem : ReactiveSystem<GameEntity>
    {
        private readonly IPoolRepository<GameObject> _poolRepository;

        public RemovePooledViewSystem(Contexts contexts, IPoolRepository<GameObject> poolRepository) : base(contexts.game)
        {
            _poolRepository = poolRepository;
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(Matcher<GameEntity>.AllOf(
                GameMatcher.View, 
                GameMatcher.Resource, 
                GameMatcher.Destroying
                ), GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity)
        {
            return true;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (var entity in entities)
            {
                entity.view.GameObject.SetActive(false);
                _poolRepository.GetPool(entity.resource.Name).Push(entity.view.GameObject);
            }
        }
    }
}
