/*
 * Attaches an Action value to an entity; RenderTackleAnimationSystem requires it before updating
 * the animator.
 */
namespace Assets.Scripts.Game.Unit
{
    [Game]
    public sealed class ActionComponent : Entitas.IComponent
    {
        public Action Action;
    }
}
