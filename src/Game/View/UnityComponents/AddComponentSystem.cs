/*
 * Base for systems that copy a Unity component of type T from a newly attached view GameObject
 * into an Entitas component. The base reacts to View being added, looks up T with GetComponent and
 * calls the subclass's AddComponent only when something was found.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace Game.View.UnityComponents
{
    public abstract class AddComponentSystem<T> : ReactiveSystem<GameEntity>
    {
        protected abstract void AddComponent(GameEntity entity, T component);

        protected AddComponentSystem(Contexts contexts) : base(contexts.game)
        {
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.View, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasView;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            for (var index = 0; index < entities.Count; index++)
            {
                var entity = entities[index];
                var component = entity.view.GameObject.GetComponent<T>();
                // T is unconstrained, so this is a plain reference null test, not Unity's
                // overloaded one.
                if (component != null)
                {
                    AddComponent(entity, component);
                }
            }
        }
    }
}
