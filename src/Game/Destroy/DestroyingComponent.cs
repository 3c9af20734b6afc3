/*
 * Flag that marks a game or input entity for removal by DestroyingSystems.
 */
using Entitas;

namespace Game.Destroy
{
    [Game, Input]
    public sealed class DestroyingComponent : IComponent
    {
    }
}
