/*
 * Keeps the sound effect and music volumes in step with user preferences by subscribing in the
 * constructor. Each preferences value sets both volumes, using zero for a disabled channel; e.g.
 * sound off with SoundVolume 0.8 gives an effect volume of 0.
 */
using Domain.Model;
using Domain.Repository;
using UniRx;

namespace Sound
{
    public class AudioManager
    {
        public AudioManager(IUserPreferencesRepository userPreferencesRepository, ISoundManager soundFxManager, ISoundManager musicManager)
        {
            userPreferencesRepository.Get().Subscribe(updatedPreferences =>
            {
                soundFxManager.SetVolume(updatedPreferences.IsSoundActive ? updatedPreferences.SoundVolume : 0);
                musicManager.SetVolume(updatedPreferences.IsMusicActive ? updatedPreferences.MusicVolume : 0);
            });
        }
    }
}
