/*
 * Flag that lets a sound play after the match has ended; the "should" prefix makes it read as
 * shouldIgnoreMatchFinish.
 */
using Entitas.CodeGenerator.Api;

namespace Game.Sound
{
    [Game, CustomPrefix("should")]
    public sealed class IgnoreMatchFinishComponent : Entitas.IComponent {}
}
