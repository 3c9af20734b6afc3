/*
 * Shows a localized floating message. The key goes into a template label, then the text jumps to
 * full opacity, fades out over five seconds and rises 100 units over three seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using LabelLocalization = Assets.Scripts.Localization.LabelLocalization;

namespace Assets.Scripts.Ui.Base
{
    public class ModalText : MonoBehaviour
    {
        private const string LocalizationTemplateKey = "key";

        public Text Text;

        private LabelLocalization _localizationLabel;

        public void Start()
        {
            _localizationLabel = Text.GetComponent<LabelLocalization>();
        }

        public void ShowText(string key)
        {
            // Last sibling is drawn over the other children of the same parent.
            transform.SetAsLastSibling();

            var templateValues = new Dictionary<string, object>();
            templateValues[LocalizationTemplateKey] = key;
            Localization.LocalizationHelper.RefreshTemplateLabel(Text.GetComponent<LabelLocalization>(), templateValues);

            gameObject.SetActive(true);
            // Completing any running tweens first means a repeated call starts from a known state
            // instead of mixing with the old animation.
            Text.material.DOComplete();
            Text.transform.DOComplete();
            Text.transform.localPosition = new Vector3(0f, 0f, 0f);
            // A zero-duration fade sets alpha to 1 at once; the next tween then fades it to 0.
            Text.material.DOFade(1f, 0f);
            Text.material.DOFade(0f, 5f);
            Text.transform.DOLocalMoveY(100f, 3f);
        }
    }
}
