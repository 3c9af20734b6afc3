/*
 * Gives dome and player entities a health bar view taken from a pool keyed by the DomeLifeUI asset
 * path. It reacts when a dome or player entity is added, but only entities that already have a
 * dome view pass the filter. Each run takes one bar for the enemy side and one for the local side.
 * Domes get their side's bar aimed at their life-bar transform, plus a view and a side colour,
 * while every player gets its side's bar and has its max and current health loaded.
 */
using System.Collections.Generic;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Utils;
using Entitas;
using UnityEngine;

namespace Game.Dome
{
    public class AddDomeHealthBarSystem : ReactiveSystem<GameEntity>
    {
        private readonly IPoolRepository<GameObject> _poolRepository;
        private readonly IGroup<GameEntity> _playerGroup;
        private GameObject _localHealthBar;
        private GameObject _remoteHealthBar;
        private const string AssetName = "Battlefield/DomeLifeUI";

        public AddDomeHealthBarSystem(Contexts contexts, IPoolRepository<GameObject> poolRepository) : base(contexts.game)
        {
            _poolRepository = poolRepository;
            _playerGroup = contexts.game.GetGroup(GameMatcher.Player);
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            // Both groups are watched for additions, so the trigger can fire for a player entity
            // that the filter then drops because it has no dome view.
            return new Collector<GameEntity>(new[] { context.GetGroup(GameMatcher.Dome), context.GetGroup(GameMatcher.Player) },
                new[] { GroupEvent.Added, GroupEvent.Added });
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasDomeView;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            var pool = _poolRepository.GetPool(AssetName, () => Utils.Assets.Instantiate<GameObject>(AssetName));

            // Two bars are taken from the pool on every run, even when only one side was
            // collected, and both fields are overwritten.
            _localHealthBar = pool.Get();
            _remoteHealthBar = pool.Get();

            foreach (var entity in entities)
            {
                AddHealthBar(entity, entity.isEnemy ? _remoteHealthBar : _localHealthBar, AssetName);
                SetTarget(entity);
            }

            // Players come from their whole group, not from the collected list, so every run
            // reassigns bars to all players.
            foreach (var p in _playerGroup.GetEntities())
            {
                AddHealthBar(p, p.isEnemy ? _remoteHealthBar : _localHealthBar, AssetName);
                SetLife(p);
            }
        }

        private void AddHealthBar(GameEntity entity, GameObject healthBar, string healthBarName)
        {
            var healthBarView = healthBar.GetComponent<Assets.Scripts.Ui.Widgets.IHealthBarView>();
            entity.ReplaceHealthBar(healthBarView, healthBarName);
        }

        private void SetTarget(GameEntity entity)
        {
            // Relies on AddHealthBar having just set this entity's healthBar component.
            Transform lifeBarTransform = entity.domeView.View.GetLifeBarTransform();
            entity.healthBar.HealthBarView.SetTarget(lifeBarTransform);
            entity.AddView(entity.domeView.View.GetGameObject());
            // The colour flag is true for the local side and false for the enemy side.
            entity.healthBar.HealthBarView.SetColor(!entity.isEnemy);
        }

        private void SetLife(GameEntity entity)
        {
            // The maximum is set before the initial value is loaded.
            entity.healthBar.HealthBarView.SetMaxValue(entity.health.MaxHealth);
            entity.healthBar.HealthBarView.SetInitialValue(entity.health.Value);
        }
    }
}
