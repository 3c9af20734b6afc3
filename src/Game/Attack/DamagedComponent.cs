/*
 * Tag component marking an entity as hit; DamageSystem sets and clears it.
 */
using Entitas;

namespace Game.Attack {
    [Game]
    public sealed class DamagedComponent : IComponent {}
    }
