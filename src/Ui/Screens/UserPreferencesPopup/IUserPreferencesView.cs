/*
 * Preferences popup: toggles music, sound and notifications, sets music and sound volume as
 * floats, and lists and selects languages.
 */
using Assets.Scripts.Ui.Base;
using Domain.Model;

namespace Ui.Screens.UserPreferencesPopup
{
    public interface IUserPreferencesView : BaseViewContract
    {
        void ClosePopup();
        void SetMusicActive(bool isActive);
        void SetSoundActive(bool isActive);
        void SetNotificationsActive(bool isActive);
        void SetMusicVolume(float normalizedVolume);
        void SetSoundVolume(float normalizedVolume);
        void SetLanguageSelected(Language language);
        void SetLanguages();
    }
}
