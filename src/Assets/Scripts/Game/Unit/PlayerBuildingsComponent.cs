/*
 * Unique lookup from lane and side, given as a PlayerBuildingKey, to that building's entity.
 */
using System.Collections.Generic;
using Entitas.CodeGenerator.Api;

namespace Assets.Scripts.Game.Unit
{
    [Game, Unique]
    public sealed class PlayerBuildingsComponent : Entitas.IComponent
    {
        public IDictionary<PlayerBuildingKey, GameEntity> Buildings;
    }
}
