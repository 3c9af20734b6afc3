/*
 * Victims struck by the latest attack, set by FightSystem.
 */
using System.Collections.Generic;

namespace Game.Fight
{
    [Game]
    public sealed class AttackReadyComponent : Entitas.IComponent
    {
        public IList<GameEntity> Victims;
    }
}
