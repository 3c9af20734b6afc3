/*
 * Shows the sign-up form for name, age and gender and passes each input to a
 * PolicyAndServicePresenter, which calls back through the IPolicyAndServiceScreen methods to show
 * or hide errors, enable the confirm button and move on. Start builds the presenter from the
 * application component and attaches this screen. It then builds the age scroll and wires the
 * button, toggle and scroll listeners. The chosen gender lives in _gender. The male, female and
 * other handlers overwrite it, and the confirm handler reads it together with the typed name and
 * the age text of the scroll's current item.
 */
using Assets.Scripts.Data.Log.Amplitude;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Ui.Screens.Base;
using Injection.Components;
using Ui;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Utils;

namespace Assets.Scripts.Ui.Screens.PolicyAndService
{
    public class PolicyAndServiceScreen : BaseUIScreen<IPolicyAndServiceScreen>, IPolicyAndServiceScreen
    {
        /// <summary>
        /// Created in Start, so every handler here assumes Start has already run.
        /// </summary>
        private PolicyAndServicePresenter _policyAndServicePresenter;
        
        public Text NameErrorText;
        public Text AgeErrorText;
        public Text NameUserText;
        public Button ConfirmButton;
        public ScrollViewComponent ScrollViewComponent;
        
        public Button PrivacyLink;

        public Image GenderMaleIcon;
        public Image GenderMaleBackground;
        public Image GenderFemaleIcon;
        public Image GenderFemaleBackground;
        
        public Button GenderMaleButton;
        public Button GenderFemaleButton;
        public Toggle GenderToggle;
        public Text GenderErrorText;
        
        /// <summary>
        /// Last gender picked by any of the three controls; it is sent to the presenter on each
        /// change and again on confirm.
        /// </summary>
        private PolicyGender _gender;
        
        /// <summary>
        /// Selected and unselected styles are inverted: a selected button gets a white icon on a
        /// GenderColor background, an unselected one gets a GenderColor icon on white.
        /// </summary>
        private readonly Color _genderIconSelectedColor = Color.white;
        private readonly Color _genderIconUnselectedColor = global::Utils.Colors.GenderColor;
        private readonly Color _genderBackgroundSelectedColor = global::Utils.Colors.GenderColor;
        private readonly Color _genderBackgroundUnselectedColor = Color.white;

        private void Start()
        {
            base.Start();
            
            var applicationComponent = ApplicationContext.Get().GetApplicationComponent();
            IUserRepository userRepository = applicationComponent.GetUserRepository();
            IEventLogger logger = applicationComponent.GetAmplitudeEventLogger();
            _policyAndServicePresenter = new PolicyAndServicePresenter(userRepository, logger, applicationComponent.GetApplicationProxy());
            _policyAndServicePresenter.AttachView(this);
            
            ConfirmButton.onClick.AddListener(OnConfirmListener);
            
            // Create fills the age list before OnValueChanged registers the callback.
            // ScrollViewComponent's own scroll handler indexes that list and calls the callback,
            // so both must be in place when it runs.
            ScrollViewComponent.Create();
            PrivacyLink.onClick.AddListener(OnPrivacyClick);
            ScrollViewComponent.OnValueChanged(OnAgeValueChanged);

            GenderMaleButton.onClick.AddListener(OnGenderMaleClick);
            GenderFemaleButton.onClick.AddListener(OnGenderFemaleClick);
            GenderToggle.onValueChanged.AddListener(OnGenderOtherClick);
            
            // Starts with the other option off; if the toggle was on, this raises onValueChanged
            // with false, which OnGenderOtherClick ignores.
            GenderToggle.isOn = false;
        }

        private void OnPrivacyClick()
        {
            _policyAndServicePresenter.OnPrivacyPolicy();
        }

        private void OnAgeValueChanged()
        {
            _policyAndServicePresenter.OnAgeValueChanged();
        }

        private void OnGenderMaleClick()
        {
            OnGenderClick(PolicyGender.male);
        }

        private void OnGenderFemaleClick()
        {
            OnGenderClick(PolicyGender.female);
        }

        private void OnGenderClick(PolicyGender gender)
        {
            _gender = gender;

            var genderIsMale = _gender == PolicyGender.male;
            
            EnableGenderMaleButton(genderIsMale);
            EnableGenderFemaleButton(!genderIsMale);
            // Clears the other option. Unity raises onValueChanged(false) here when it was on, and
            // OnGenderOtherClick returns early for false, so the male or female choice is not
            // overwritten.
            GenderToggle.isOn = false;
            
            _policyAndServicePresenter.OnGenderValueChanged(_gender);
        }

        private void EnableGenderMaleButton(bool isEnabled)
        {
            EnableGenderButton(isEnabled, GenderMaleIcon, GenderMaleBackground);
        }
        
        private void EnableGenderFemaleButton(bool isEnabled)
        {
            EnableGenderButton(isEnabled, GenderFemaleIcon, GenderFemaleBackground);
        }

        private void OnGenderOtherClick(bool pressed)
        {
            // Only switching the toggle on selects other; switching it off, including from
            // OnGenderClick, leaves _gender as it was.
            if (!pressed)
            {
                return;
            }
            
            _gender = PolicyGender.other;
            
            EnableGenderButton(false, GenderFemaleIcon, GenderFemaleBackground);
            EnableGenderButton(false, GenderMaleIcon, GenderMaleBackground);
            
            _policyAndServicePresenter.OnGenderValueChanged(_gender);
        }

        private void EnableGenderButton(bool enable, Image icon, Image background)
        {
            icon.color = enable ? _genderIconSelectedColor : _genderIconUnselectedColor;
            background.color = enable ? _genderBackgroundSelectedColor : _genderBackgroundUnselectedColor;
        }

        public void NextScreen()
        {
            UiManager.CloseScreen("PolicyAndServicePopup");
            UiManager.ShowScreen("MainScreen");
            UiManager.ShowDock();
            UiManager.ShowTopBar();

            CloseUI();
        }
        
        public void ShowErrorUsername()
        {
            NameErrorText.gameObject.SetActive(true);
        }

        public void HideErrorUsername()
        {
            NameErrorText.gameObject.SetActive(false);
        }

        public void ShowErrorAge()
        {
            var scrollAgeText = ScrollViewComponent.GetCurrentValue();
            // The age text keeps the error color until a later scroll update runs SetFontSize and
            // recolors the items around the center.
            scrollAgeText.color = global::Utils.Colors.WrongAge;
            AgeErrorText.gameObject.SetActive(true);
        }
        
        public void HideErrorAge()
        {
            AgeErrorText.gameObject.SetActive(false);
        }
        
        public void ShowErrorGender()
        {
            GenderErrorText.gameObject.SetActive(true);
        }
        
        public void HideErrorGender()
        {
            GenderErrorText.gameObject.SetActive(false);
        }

        public void SetConfirmButtonEnabled(bool enabled)
        {
            ConfirmButton.interactable = enabled;
        }

        private void OnConfirmListener()
        {
            // Sends the age as the text of the scroll item nearest the center, e.g. "25", not as a
            // number.
            var scrollAgeText = ScrollViewComponent.GetCurrentValue();
            _policyAndServicePresenter.OnConfirm(NameUserText.text, scrollAgeText.text, _gender);
        }
    }
}
