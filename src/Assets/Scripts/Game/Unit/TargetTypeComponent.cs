/*
 * Stores which kind of units an entity targets, as a UnitTargetType.
 */
using Assets.Scripts.Domain.Model;

namespace Assets.Scripts.Game.Unit
{
    [Game]
    public class TargetTypeComponent: Entitas.IComponent
    {
        public UnitTargetType Type;
    }
}
