/*
 * Presenter for the login screen; its Login action only writes "Login" to the Unity console.
 */
using Assets.Scripts.Ui.Base;
using UnityEngine;

namespace Assets.Scripts.Ui.Screens.Login
{
    public class LoginPresenter : BasePresenter<ILoginScreen>, ILoginAction
    {
        public LoginPresenter()
        {
        }

        public void Login()
        {
            Debug.Log("Login");
        }
    }
}
