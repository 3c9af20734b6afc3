/*
 * Describes how a sound is played: asset path, id, action, volume, looping and delay. Defaults are
 * SoundActions.Overlap, volume 1, no loop and zero delay, and no value is range-checked.
 */
using Sound;
using System;

namespace Domain.Model
{
    public class SoundConfig
    {
        public readonly string Path;
        public readonly SoundsId SoundId;
        public readonly SoundActions Action;
        public readonly float Volume;
        public readonly bool Loop;
        public readonly float Delay;

        public SoundConfig(string path, SoundsId soundId, SoundActions action = SoundActions.Overlap, float volume = 1f, bool loop = false, float delay = 0f)
        {
            Path = path;
            SoundId = soundId;
            Volume = volume;
            Loop = loop;
            Delay = delay;
            Action = action;
        }
    }
}
