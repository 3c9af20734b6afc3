/*
 * Unity behaviour that hosts health bar views under its own transform. On Start it takes the game
 * context and pool repository from the application context and subscribes to the health bar and
 * match-ended groups; OnDestroy unsubscribes. When a health bar component is added, its view is
 * reparented here. When one is removed, the view is deactivated and pushed back into the pool
 * named by the component. When the match ends, all children are destroyed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Domain.Repository;
using Injection.Components;
using UnityEngine;

namespace Game.HealthBar
{
    public class HealthBarContainerView : MonoBehaviour
    {
        private GameContext _gameContext;
        private IPoolRepository<GameObject> _poolRepository;

        private void Start()
        {
            // Dependencies come from the application context, so that context must be set up
            // before this behaviour starts.
            IApplicationComponent applicationComponent = ApplicationContext.Get().GetApplicationComponent();
            _gameContext = applicationComponent.GetContexts().game;
            _poolRepository = applicationComponent.GetPoolRepository();
            SubscribeToHealthBarEvents();
        }

        private void OnDestroy()
        {
            // Without this, the groups would keep calling handlers on a destroyed behaviour.
            UnsubscribeFromEvents();
        }

        private void AddHealthBar(HealthBarComponent healthBarComponent)
        {
            // Passing false keeps the bar's local position, rotation and scale relative to the new
            // parent instead of preserving its world placement.
            healthBarComponent.HealthBarView.GetGameObject().transform.SetParent(transform, false);
        }

        private void RemoveHealthBar(HealthBarComponent healthBarComponent)
        {
            healthBarComponent.HealthBarView.GetGameObject().SetActive(false);
            // Name is the asset path that AddHealthBarSystem stored, so the view returns to the
            // pool it came from.
            _poolRepository.GetPool(healthBarComponent.Name).Push(healthBarComponent.HealthBarView.GetGameObject());
        }

        private void Clear()
        {
            // Children are collected into a list first, then destroyed rather than returned to a
            // pool.
            List<GameObject> children = transform.Cast<Transform>().Select(child => child.gameObject).ToList();
            children.ForEach(Destroy);
        }

        private void SubscribeToHealthBarEvents()
        {
            _gameContext.GetGroup(GameMatcher.HealthBar).OnEntityAdded += OnHealthBarAdded;
            _gameContext.GetGroup(GameMatcher.HealthBar).OnEntityRemoved += OnHealthBarRemoved;
            _gameContext.GetGroup(GameMatcher.MatchEnded).OnEntityAdded += OnMatchEnded;
        }

        private void UnsubscribeFromEvents()
        {
            _gameContext.GetGroup(GameMatcher.HealthBar).OnEntityAdded -= OnHealthBarAdded;
            _gameContext.GetGroup(GameMatcher.HealthBar).OnEntityRemoved -= OnHealthBarRemoved;
            _gameContext.GetGroup(GameMatcher.MatchEnded).OnEntityAdded -= OnMatchEnded;
        }

        private void OnHealthBarAdded(Entitas.IGroup<GameEntity> group, GameEntity entity,
            int index, Entitas.IComponent component)
        {
            OnHealthBarChange(component, AddHealthBar);
        }

        private void OnHealthBarRemoved(Entitas.IGroup<GameEntity> group, GameEntity entity,
            int index, Entitas.IComponent component)
        {
            // On removal, the component argument is the removed health bar component, which still
            // references the view to recycle.
            OnHealthBarChange(component, RemoveHealthBar);
        }

        private void OnMatchEnded(Entitas.IGroup<GameEntity> group, GameEntity entity,
            int index, Entitas.IComponent component)
        {
            Clear();
        }

        private void OnHealthBarChange(Entitas.IComponent component, Action<HealthBarComponent> action)
        {
            // The cast skips any component that is not a health bar component.
            HealthBarComponent healthBarComponent = component as HealthBarComponent;
            if (healthBarComponent != null)
            {
                action(healthBarComponent);
            }
        }
    }
}
