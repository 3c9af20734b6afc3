/*
 * Gives each entity that carries a resource name a pooled GameObject as its view. The collector
 * fires when Resource is added, and the filter skips entities that already have a view. Initialize
 * handles entities that had Resource before the collector existed by passing every current
 * Resource entity straight to Execute, without the filter. Objects come from a pool keyed by the
 * asset name; if no pool exists yet, its factory instantiates that asset.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Domain.Repository;
using Entitas;
using UnityEngine;
using Utils;

namespace Assets.Scripts.Game.View
{
    public class AddViewSystem : ReactiveSystem<GameEntity>, IInitializeSystem
    {
        private readonly IPoolRepository<GameObject> _poolRepository;
        private readonly IGroup<GameEntity> _group;

        public AddViewSystem(Contexts contexts, IPoolRepository<GameObject> poolRepository) : base(contexts.game)
        {
            _group = contexts.game.GetGroup(GameMatcher.Resource);
            _poolRepository = poolRepository;
        }

        public void Initialize()
        {
            Execute(_group.GetEntities().ToList());
        }

        private void AddView(GameEntity entity)
        {
            var assetName = entity.resource.Name;
            // The same name is the pool key here and the asset to load in the factory, so
            // RemovePooledViewSystem can return the object by reading the name again.
            var pool = _poolRepository.GetPool(assetName, () => global::Utils.Assets.Instantiate<GameObject>(assetName));
            var gameObj = pool.Get();
            gameObj.SetActive(true);

            // Resets the transform so a reused pooled object does not keep the rotation, scale or
            // position it had under its previous entity.
            gameObj.transform.eulerAngles = Vector3.zero;
            gameObj.transform.localScale = Vector3.one;
            gameObj.transform.localPosition = Vector3.zero;

            entity.AddView(gameObj);
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Resource, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity)
        {
            return !entity.hasView;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (var entity in entities)
            {
                AddView(entity);
            }
        }
    }
}
