/*
 * Stores a player's gem count as an fint so regeneration can accumulate fractions.
 */
using DeterministicSimulation;

namespace Assets.Scripts.Game.Gem
{
    [Game]
    public sealed class PlayerGemComponent : Entitas.IComponent
    {
        public fint Value;
    }
}
