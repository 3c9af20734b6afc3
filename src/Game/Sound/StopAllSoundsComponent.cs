/*
 * Flag requesting that every playing sound be stopped.
 */
namespace Game.Sound
{
    [Game]
    public sealed class StopAllSoundsComponent : Entitas.IComponent {}
}
