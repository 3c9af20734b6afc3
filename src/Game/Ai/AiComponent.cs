/*
 * Holds the strategy AiSystem updates each step for an AI-controlled player.
 */
using Entitas;

namespace Game.Ai
{
    [Game]
    public sealed class AiComponent : IComponent
    {
        public IAiStrategy AiStrategy;
    }
}
