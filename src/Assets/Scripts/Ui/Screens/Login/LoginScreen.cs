/*
 * A login screen view that creates its own presenter in Start, attaches itself to it, and sends
 * the confirm button's clicks to the presenter's Login.
 */
using Assets.Scripts.Ui.Screens.Base;
using Assets.Scripts.Ui.Base;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.Ui.Screens.Login
{
    public class LoginScreen : BaseUIScreen<ILoginScreen>, ILoginScreen
    {
        private LoginPresenter _loginPresenter;

        public InputField UserName;
        public Button ConfirmUserNameButton;

        private void Start()
        {
            ConfirmUserNameButton.onClick.AddListener(OnLoginPressed);
            _loginPresenter = new LoginPresenter();
            _loginPresenter.AttachView(this);
        }

        /// <summary>
        /// Public, so it can be called directly as well as from the button listener.
        /// </summary>
        public void OnLoginPressed()
        {
            _loginPresenter.Login();
        }
    }
}
