using System.Collections.Generic;
using Assets.Scripts.Localization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.Ui.Base
{
    /// <summary>
    /// The shared message pop-up: a title, a body and one accept button, each text given as a
    /// localization key.
    /// </summary>
    public class GenericPopUpView : MonoBehaviour
    {
        /// <summary>
        /// As in ModalText, each label's template shows the text of the key passed under this name.
        /// </summary>
        private const string LocalizationTemplateKey = "key";

        public Text TitleText;
        public Text BodyText;
        public Text AcceptText;
        public Button AcceptButton;

        public void setTitle(string key)
        {
            SetText(TitleText, key);
        }

        public void setBody(string key)
        {
            SetText(BodyText, key);
        }

        /// <summary>
        /// The pop-up is reused, so the new action replaces the earlier one.
        /// </summary>
        public void setAccept(string key, UnityAction acceptAction)
        {
            SetText(AcceptText, key);
            AcceptButton.onClick.RemoveAllListeners();
            AcceptButton.onClick.AddListener(acceptAction);
        }

        private static void SetText(Text text, string key)
        {
            var templateValues = new Dictionary<string, object>();
            templateValues[LocalizationTemplateKey] = key;
            LocalizationHelper.RefreshTemplateLabel(text.GetComponent<LabelLocalization>(), templateValues);
        }
    }
}
