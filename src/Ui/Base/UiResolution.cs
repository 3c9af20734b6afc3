/*
 * Handles failed requests for a screen by showing UIManager's generic popup. Forbidden, bad
 * request and any other exception show a popup whose accept button only hides it. Unauthorized
 * shows a popup with the same three localization keys, but its accept button hides it and then
 * calls Restart, which returns the UI to its initial screen.
 */
using System;
using Assets.Scripts.Data.Exception;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Ui.Screens.Base;
using UnityEngine;
using UnityEngine.Events;
using Utils.Subscriber;

namespace Ui.Base
{
    public class UiResolution<T> : ResolutionByCase where T : BaseViewContract
    {

        /// <summary>
        /// These are localization keys, not display text; both popups use the same three.
        /// </summary>
        private const string ErrorPopUpTitleLocalizationTemplateKey = "TID_oops";
        private const string ErrorPopUpBodyLocalizationTemplateKey = "TID_unknown_error";
        private const string PopUpAcceptLocalizationTemplateKey = "TID_accept";

        private readonly BaseUIScreen<T> _view;
        private readonly IUIManager _uiManager;

        public UiResolution(BaseUIScreen<T> view, IUIManager uiManager)
        {
            _view = view;
            _uiManager = uiManager;
        }

        protected override void OnForbidden(ClientApplicationException exception)
        {
            ShowGenericPopup();
        }

        protected override void OnUnauthorized(ClientApplicationException exception)
        {
            ShowReloginPopup();
        }

        private void ShowReloginPopup()
        {
            _uiManager.ShowGenericPopUp(ErrorPopUpTitleLocalizationTemplateKey,
                ErrorPopUpBodyLocalizationTemplateKey,
                PopUpAcceptLocalizationTemplateKey,
                AcceptActionWhenRelogin());
        }

        protected override void OnBadRequest(ClientApplicationException exception)
        {
            ShowGenericPopup();
        }

        public override void OnGenericException(Exception exception)
        {
            ShowGenericPopup();
        }

        private void ShowGenericPopup()
        {
            _uiManager.ShowGenericPopUp(ErrorPopUpTitleLocalizationTemplateKey,
                ErrorPopUpBodyLocalizationTemplateKey,
                PopUpAcceptLocalizationTemplateKey,
                AcceptActionWhenError());
        }

        private UnityAction AcceptActionWhenError()
        {
            // Each popup gets a new delegate that captures the manager passed to the constructor.
            return () => 
            {
                _uiManager.HideGenericPopUp();
            };
        }

        private UnityAction AcceptActionWhenRelogin()
        {
            // Restart closes every open screen, hides the dock and top bar, and shows the initial
            // screen again.
            return () =>
            {
                _uiManager.HideGenericPopUp();
                _uiManager.Restart();
            };
        }

    }
}
