/*
 * Groups the sound systems with stop-all running first, so a sound requested in the same frame as
 * a stop still plays.
 */
using Sound;
using Entitas;
using Game;


namespace Game.Sound
{
    public sealed class SoundSystems : Feature
    {
        public SoundSystems(Contexts contexts, ISoundManager soundManager)
        {
            Add(new StopAllSoundsSystem(contexts, soundManager));
            Add(new SoundPlayingSystem(contexts, soundManager));
        }
    }
}
