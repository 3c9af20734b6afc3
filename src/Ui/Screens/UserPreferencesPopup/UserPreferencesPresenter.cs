/*
 * Presenter for the preferences popup. It loads stored preferences into the view once when the
 * view starts and writes a full UserPreferences record whenever the view reports a change. It also
 * opens the support page through IUrlOpener and asks the view to close. It keeps no state beyond
 * the repository and URL opener it is given.
 */
using Assets.Scripts.Ui.Base;
using Domain.Model;
using Domain.Repository;
using Ui.Models;
using UniRx;
using Utils;

namespace Ui.Screens.UserPreferencesPopup
{
    public class UserPreferencesPresenter: BasePresenter<IUserPreferencesView>
    {
        private const string SupportUrl = "https://support.game.example/";

        private readonly IUserPreferencesRepository _userPreferencesRepository;
        private readonly IUrlOpener _urlOpener;

        public UserPreferencesPresenter(IUserPreferencesRepository userPreferencesRepository, IUrlOpener urlOpener)
        {
            _userPreferencesRepository = userPreferencesRepository;
            _urlOpener = urlOpener;
        }

        public void CloseButtonClicked()
        {
            GetView().ClosePopup();
        }

        public void SupportButtonClicked()
        {
            _urlOpener.OpenUrl(SupportUrl);
        }

        public void SaveUserPreferences(UserPreferencesModel userPreferencesModel)
        {
            // Model fields are mapped by position into the constructor in this order: music,
            // notifications, sound, language, sound volume and music volume.
            var userPreference = new UserPreferences(
                userPreferencesModel.IsMusicActive,
                userPreferencesModel.IsNotificationsActive,
                userPreferencesModel.IsSoundActive,
                userPreferencesModel.LanguageSelected,
                userPreferencesModel.SoundVolume,
                userPreferencesModel.MusicVolume);
            _userPreferencesRepository.Store(userPreference);
        }

        public void OnViewStarted()
        {
            // Take(1) uses only the first emitted preferences, so later stored changes do not
            // refresh the controls.
            _userPreferencesRepository.Get()
                .Take(1)
                .Subscribe(
                    preferences =>
                    {
                        GetView().SetMusicActive(preferences.IsMusicActive);
                        GetView().SetNotificationsActive(preferences.IsNotificationsActive);
                        GetView().SetSoundActive(preferences.IsSoundActive);
                        GetView().SetSoundVolume(preferences.SoundVolume);
                        GetView().SetMusicVolume(preferences.MusicVolume);
                    }
                );
        }
    }
}
