/*
 * Holds the target kind an attacker prefers when candidate targets are ordered.
 */
using Assets.Scripts.Domain.Model;

namespace Assets.Scripts.Game.Fight
{
    [Game]
    public sealed class TargetPriorityComponent : Entitas.IComponent
    {
        public UnitTargetPriority Priority;
    }
}
