/*
 * Game component holding a fixed-point radius for splash damage.
 */
using Entitas;
using DeterministicSimulation;

namespace Game.Attack {
    [Game]
    public sealed class SplashDamageComponent : IComponent {
        public fint Radius;
        }
        }
