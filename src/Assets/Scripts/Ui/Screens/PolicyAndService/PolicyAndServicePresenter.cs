/*
 * Validates a profile form of username, age and gender, then sends it through the user repository
 * while blocking repeat submits. View callbacks clear single field errors as the user edits.
 * OnConfirm checks all three fields, shows an error for each bad one and submits only when all
 * pass. The reply arrives through a ResolvedSubscriber tied to the UI resolution. A reply with a
 * username stores the user, advances the screen and logs analytics properties, while a reply
 * without one, or an error, re-enables the confirm button.
 */
using System;
using Assets.Scripts.Data.Log.Amplitude;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Utils.Log;
using Utils;
using Utils.Subscriber;

namespace Assets.Scripts.Ui.Screens.PolicyAndService
{
    public class PolicyAndServicePresenter : BasePresenter<IPolicyAndServiceScreen>
    {
        private readonly IUserRepository _userRepository;
        /// <summary>
        /// True from the moment a request is sent until a failure re-enables the button; only
        /// SetConfirmButtonEnabled writes it.
        /// </summary>
        private bool _submitRequestIsActive;
        private readonly IEventLogger _eventLogger;

        /// <summary>
        /// Form values captured at confirm time; the success handler logs these rather than the
        /// fields of the returned user.
        /// </summary>
        private string _username;
        private int _age;
        private PolicyGender _gender;
        private IUrlOpener _urlOpener;
        private const string PrivacyLinkUrl = "http://company.example/privacy";

        public PolicyAndServicePresenter(IUserRepository userRepository, IEventLogger eventLogger, IUrlOpener urlOpener)
        {
            _userRepository = userRepository;
            _eventLogger = eventLogger;
            _urlOpener = urlOpener;
        }

        public void AttachView(IPolicyAndServiceScreen policyAndServiceScreen)
        {
            base.AttachView(policyAndServiceScreen);
            // Logged on every attach, so attaching a view again logs the navigation event again.
            _eventLogger.LogEvent(EventName.NavCoppa);
        }

        public void OnAgeValueChanged()
        {
            GetView().HideErrorAge();
        }

        public void OnGenderValueChanged(PolicyGender gender)
        {
            GetView().HideErrorGender();
        }

        public void OnConfirm(string username, string age, PolicyGender gender)
        {
            if (_submitRequestIsActive)
            {
                return;
            }

            // Only the username and age errors are cleared here; the gender error is cleared by
            // OnGenderValueChanged.
            GetView().HideErrorUsername();
            GetView().HideErrorAge();

            _username = username;
            _age = int.Parse(age);
            _gender = gender;

            // Each check runs before any return, so every invalid field shows its error in the
            // same pass.
            bool isValidUsername = !string.IsNullOrEmpty(_username);
            if (!isValidUsername)
            {
                GetView().ShowErrorUsername();
            }

            bool isValidAge = IsValidAge(_age);
            if (!isValidAge)
            {
                GetView().ShowErrorAge();
            }

            bool isValidGender = IsValidGender(_gender);
            if (!isValidGender)
            {
                GetView().ShowErrorGender();
            }

            if (!isValidUsername || !isValidAge || !isValidGender)
            {
                return;
            }

            var resolvedSubscriber = new ResolvedSubscriber<User>(base.GetUiResolution(),
                OnReceiveUserProfileFromServer, OnUpdateUserProfileError);
            _userRepository.UpdateUserProfile(_username, _age, GetGenderName(_gender))
                .Subscribe(resolvedSubscriber);

            // Disabling also sets _submitRequestIsActive, so later confirms return early until a
            // failed update re-enables.
            SetConfirmButtonEnabled(false);
        }

        /// <summary>
        /// Turns the enum value into its member name, which is both sent to the server and logged
        /// as a user property.
        /// </summary>
        private string GetGenderName(PolicyGender gender)
        {
            return Enum.GetName(typeof(PolicyGender), gender);
        }

        /// <summary>
        /// Accepts 1 to 99 inclusive: 0 and 100 fail, 99 passes.
        /// </summary>
        private bool IsValidAge(int age)
        {
            return age > 0 && age < 100;
        }

        /// <summary>
        /// PolicyGender.none stands for no selection, which fails validation.
        /// </summary>
        private bool IsValidGender(PolicyGender gender)
        {
            return gender != PolicyGender.none;
        }

        private void OnUpdateUserProfileError(Exception exception)
        {
            DLog.Error("Error to update user profile:" + exception.Message);
            SetConfirmButtonEnabled(true);
        }

        /// <summary>
        /// Keeps the guard flag and the button in step: a disabled button means a request is in
        /// flight.
        /// </summary>
        private void SetConfirmButtonEnabled(bool enabled)
        {
            _submitRequestIsActive = !enabled;
            GetView().SetConfirmButtonEnabled(enabled);
        }

        /// <summary>
        /// The button stays disabled on success; a reply without a username re-enables it.
        /// </summary>
        private void OnReceiveUserProfileFromServer(User user)
        {
            // The user is stored before the username check, so even a reply without a username
            // replaces the stored user.
            _userRepository.store(user);
            if (user.HasUsername())
            {
                GetView().NextScreen();
                LogUserProfile(_username, _age, _gender);
                _eventLogger.LogEvent(EventName.NavCoppaConfirmation);
            }
            else
            {
                DLog.Error("Error to update user profile");
                SetConfirmButtonEnabled(true);
            }
        }

        public void OnPrivacyPolicy()
        {
            _eventLogger.LogEvent(EventName.NavCoppaPrivacy);
            // Logs the navigation event before opening the fixed privacy page through the injected
            // opener.
            _urlOpener.OpenUrl(PrivacyLinkUrl);
        }

        private void LogUserProfile(string username, int age, PolicyGender gender)
        {
            _eventLogger.LogUserProperty(UserPropertyName.PlayerName, username);
            _eventLogger.LogUserProperty(UserPropertyName.PlayerAge, age.ToString());
            _eventLogger.LogUserProperty(UserPropertyName.PlayerGender, GetGenderName(gender));
        }
    }
}
