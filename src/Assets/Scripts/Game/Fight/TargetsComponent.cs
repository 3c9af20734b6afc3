/*
 * Ordered victims chosen by SightSystem and consumed by FightSystem.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Game.Fight
{
    [Game]
    public sealed class TargetsComponent : Entitas.IComponent
    {
        public IList<GameEntity> Targets;
    }
}
