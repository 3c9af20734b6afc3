/*
 * On teardown, destroys the GameObject of each entity that has a View component, then clears the
 * GameObject pool repository.
 */
namespace Game.View
{
    using Assets.Scripts.Domain.Repository;
    using Entitas;
    using UnityEngine;

    public class ViewDestroyingSystem : ITearDownSystem
    {
        private readonly IGroup<GameEntity> _views;
        private readonly IPoolRepository<GameObject> _poolRepository;

        public ViewDestroyingSystem(Contexts contexts, IPoolRepository<GameObject> poolRepository)
        {
            _views = contexts.game.GetGroup(GameMatcher.View);
            _poolRepository = poolRepository;
        }

        public void TearDown()
        {
            foreach (var gameEntity in _views.GetEntities())
            {
                // Object.Destroy defers the actual destruction until the end of the current frame.
                Object.Destroy(gameEntity.view.GameObject);
            }
            
            // The pool is cleared only after all view objects are destroyed.
            _poolRepository.Clear();
        }
    }
}
