/*
 * Plays, stops, pauses and queries sounds keyed by SoundsId, and sets the volume. The Play
 * overloads add an action, volume, loop flag and delay one argument at a time. CreateChannels and
 * LoadSounds are setup calls kept separate from playback.
 */
using UnityEngine;

namespace Sound
{
    public interface ISoundManager
    {
        void CreateChannels();

        void LoadSounds();

        void Play(SoundsId soundId);

        void Play(SoundsId soundId, SoundActions action);

        void Play(SoundsId soundId, SoundActions action, float volume);

        void Play(SoundsId soundId, SoundActions action, float volume, bool loop);

        void Play(SoundsId soundId, SoundActions action, float volume, bool loop, float delay);

        void StopBySoundId(SoundsId soundId);

        void StopAll();

        void PauseAll();

        void UnPauseAll();

        bool IsPlaying(SoundsId id);

        void SetVolume(float newVolume);
    }
}
