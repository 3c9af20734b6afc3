/*
 * One-shot sound request carrying the id that SoundPlayingSystem passes to the sound manager.
 */
namespace Game.Sound
{
    [Game]
    public sealed class SoundComponent : Entitas.IComponent
    {
        public global::Sound.SoundsId Id;
    }
}
