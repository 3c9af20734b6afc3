/*
 * Unique game component mapping lane keys to lane entities, used for parenting views.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Assets.Scripts.Game.Lane {
    [Game][Unique]
    public sealed class LanesComponent : IComponent {
        public Dictionary<int, GameEntity> Lanes;
    }
}
