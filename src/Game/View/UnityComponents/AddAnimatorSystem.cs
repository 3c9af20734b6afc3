/*
 * Stores the Animator found on a new view as the entity's Animator component. Typed as Animator,
 * this null test uses Unity's overloaded equality, unlike the base class's generic test.
 */
using UnityEngine;

namespace Game.View.UnityComponents
{
    public class AddAnimatorSystem : AddComponentSystem<Animator>
    {
        public AddAnimatorSystem(Contexts contexts) : base(contexts)
        {
        }

        protected override void AddComponent(GameEntity entity, Animator component)
        {
            if (component != null)
            {
                entity.AddAnimator(component);
            }
        }
    }
}
