/*
 * Popup that lets the player toggle music, sound and notifications, adjust both volumes and open
 * support, saving each change right away. Start first sets both sliders to a 0–5 whole-number
 * range. It then creates the presenter, which fills the controls from storage, and only after that
 * attaches the change and sound listeners. Each change rebuilds a UserPreferencesModel from the
 * current state of the controls, so each save carries the popup's full state rather than one
 * field. A volume slider can be used only while its matching toggle is on.
 */
using Assets.Scripts.Ui.Screens.Base;
using Domain.Model;
using Injection.Components;
using Sound;
using UnityEngine.EventSystems;
using Ui.Widgets;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace Ui.Screens.UserPreferencesPopup
{    
    public class UserPreferencesView : BaseUIScreen<IUserPreferencesView>, IUserPreferencesView
    {
        private UserPreferencesPresenter _presenter;
        private ISoundManager _soundFxManager;
        /// <summary>
        /// Sent with each save; it starts as Language.es and changes only through
        /// SetLanguageSelected.
        /// </summary>
        private Language _selectedLanguage = Language.es;

        public Button CloseButton;
        public ToggleView ToggleMusic;
        public ToggleView ToggleSound;
        public Slider MusicVolume;
        public Slider SoundVolume;
        public Toggle Notifications;
        public GameObject LanguageSelector;
        public Button Support;

        private void Start()
        {
            base.Start();

            var applicationComponent = ApplicationContext.Get().GetApplicationComponent();
            // The range must be set before the presenter fills the sliders, because normalized
            // values are mapped onto it.
            ConfigureVolumeRange(MusicVolume);
            ConfigureVolumeRange(SoundVolume);
            _presenter = new UserPreferencesPresenter(applicationComponent.GetUserPreferencesRepository(), applicationComponent.GetApplicationProxy());
            _presenter.AttachView(this);
            _presenter.OnViewStarted();
            _soundFxManager = applicationComponent.GetSoundFxManager();
            // Listeners are added after OnViewStarted. If the repository emits during that call,
            // filling the controls therefore triggers no saves or button sounds.
            AddButtonsActionsListeners();
            AddButtonsSoundsListeners();
        }

        public void ClosePopup()
        {
            CloseUI();
        }

        public void SetMusicActive(bool isActive)
        {
            ToggleMusic.IsOn(isActive);
            // Setting a toggle also updates whether its slider can be used.
            UpdateSliders();
        }

        public void SetSoundActive(bool isActive)
        {
            ToggleSound.IsOn(isActive);
            UpdateSliders();
        }

        public void SetNotificationsActive(bool isActive)
        {
            Notifications.isOn = isActive;
        }

        public void SetMusicVolume(float normalizedVolume)
        {
            // Clamped to 0..1 and mapped onto the 0–5 whole-number range, so a stored 0.4 becomes
            // slider value 2.
            MusicVolume.normalizedValue = MathUtils.Clamp01(normalizedVolume);
        }

        public void SetSoundVolume(float normalizedVolume)
        {
            SoundVolume.normalizedValue = MathUtils.Clamp01(normalizedVolume);
        }

        public void SetLanguageSelected(Language language)
        {
            _selectedLanguage = language;
        }

        public void SetLanguages()
        {
        }

        public override string GetScreenPrefabName()
        {
            return "UserPreferencesPopup";
        }

        private void AddButtonsSoundsListeners()
        {
            // The press sound is tied to the close button, the sound toggle, the sound volume
            // slider and the notifications toggle.
            CloseButton.onClick.AddListener(PlayButtonPressed);
            ToggleSound.OnToggle += _ => PlayButtonPressed();
            SoundVolume.onValueChanged.AddListener(_ => PlayButtonPressed());
            Notifications.onValueChanged.AddListener(_ => PlayButtonPressed());
        }
        
        private void AddButtonsActionsListeners()
        {
            // Each change listener leads to a full save through HandleViewChanged.
            CloseButton.onClick.AddListener(HandleCloseButton);
            ToggleMusic.OnToggle += _ => HandleViewChanged();
            ToggleSound.OnToggle += _ => HandleViewChanged();
            SoundVolume.onValueChanged.AddListener(_ => HandleViewChanged());
            MusicVolume.onValueChanged.AddListener(_ => HandleViewChanged());
            Notifications.onValueChanged.AddListener(_ => HandleViewChanged());
            Support.onClick.AddListener(HandleSupportButton);
        }
        
        private void HandleViewChanged()
        {
            // Sliders are updated first, so they follow the toggles before the state is saved.
            // Volumes are sent normalized, so slider value 3 is saved as 0.6.
            UpdateSliders();
            _presenter.SaveUserPreferences(new global::Ui.Models.UserPreferencesModel(
                                                ToggleMusic.IsOn(),
                                                Notifications.isOn,
                                                ToggleSound.IsOn(),
                                                _selectedLanguage,
                                                SoundVolume.normalizedValue, 
                                                MusicVolume.normalizedValue));
        }

        private void UpdateSliders()
        {
            // A slider is disabled while its toggle is off; its value stays as it was.
            MusicVolume.interactable = ToggleMusic.IsOn();
            SoundVolume.interactable = ToggleSound.IsOn();
        }

        private void PlayButtonPressed()
        {
            _soundFxManager.Play(SoundsId.UiPressButton);
        }

        private void HandleCloseButton()
        {
            _presenter.CloseButtonClicked();
        }
        
        private void HandleSupportButton()
        {
            _presenter.SupportButtonClicked();
        }

        private void ConfigureVolumeRange(Slider sliderVolume)
        {
            sliderVolume.minValue = 0.0f;
            // Six whole steps from 0 to 5, so normalized volumes move in steps of 0.2.
            sliderVolume.maxValue = 5.0f;
            sliderVolume.wholeNumbers = true;
        }
    }
}
