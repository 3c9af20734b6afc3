/*
 * Attaches a pooled health bar view to each entity that gains a Unit component. The pool for the
 * asset path is fetched with a factory that instantiates the asset. The bar is taken from the
 * pool, activated, and stored on the entity together with its path. It is then configured from the
 * entity's view transform, health and team. The stored path names the pool that the bar is later
 * pushed back into.
 */
using System.Collections.Generic;
using Assets.Scripts.Domain.Repository;
using UnityEngine;
using Entitas;

namespace Game.HealthBar
{
    public class AddHealthBarSystem : Entitas.ReactiveSystem<GameEntity>
    {
        private readonly IPoolRepository<GameObject> _poolRepository;
        private const string AssetPath = "UI/Views/UnitHealth/HealthBar";

        public AddHealthBarSystem(Contexts contexts, IPoolRepository<GameObject> poolRepository)
            : base(contexts.game)
        {
            _poolRepository = poolRepository;
        }

        protected override Entitas.Collector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Unit.Added());
        }

        protected override bool Filter(GameEntity entity)
        {
            return true;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (var entity in entities)
            {
                AddHealthBar(entity);
            }
        }

        private void AddHealthBar(GameEntity entity)
        {
            // The lambda instantiates the health bar asset and is handed to the repository as this
            // pool's factory.
            var pool = _poolRepository.GetPool(AssetPath, () => Utils.Assets.Instantiate<GameObject>(AssetPath));
            
            var go = pool.Get();
            
            go.SetActive(true);
            var healthBarView = go.GetComponent<Assets.Scripts.Ui.Widgets.IHealthBarView>();
            
            // The entity must already have view and health components. Adding the component first
            // lets listeners on the health bar group, such as the container view, reparent the bar
            // before it is configured.
            entity.AddHealthBar(healthBarView, AssetPath);
            entity.healthBar.HealthBarView.SetTarget(entity.view.GameObject.transform);
            entity.healthBar.HealthBarView.SetMaxValue(entity.health.MaxHealth);
            entity.healthBar.HealthBarView.SetInitialValue(entity.health.Value);
            // The colour flag is true for the local team and false for the enemy team.
            entity.healthBar.HealthBarView.SetColor(!entity.isEnemy);
        }
    }
}
