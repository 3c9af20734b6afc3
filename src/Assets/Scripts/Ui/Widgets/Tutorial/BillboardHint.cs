/*
 * Shows a tutorial hint panel with an optional title, a body text and one image picked from
 * ImageHolder's children. Callers hand over a BillBoardInfo through SetBillboardInfo. The panel
 * draws it once in Start and again on the next Update after each new info, so info must be set
 * before Start runs. Title and body text go through each Text's LabelLocalization component, with
 * the key passed under the "tutorial" template parameter.
 */
using System.Collections.Generic;
using Assets.Scripts.Localization;
using UnityEngine;

namespace Assets.Scripts.Ui.Widgets.Tutorial
{
    public class BillBoardInfo
    {   
        public BillBoardInfo(string titleKey, string contentKey, BillBoardExpression billboardExpression)
        {
            TitleKey = titleKey;
            ContentKey = contentKey;
            BillBoardExpression = billboardExpression;
        }

        /// <summary>
        /// Title-less form: the empty TitleKey makes ShowTitle hide the title object.
        /// </summary>
        public BillBoardInfo(string contentKey, BillBoardExpression billboardExpression)
            : this(string.Empty, contentKey, billboardExpression)
        {
        }

        public string TitleKey { get; private set; }
        public string ContentKey { get; private set; }
        public BillBoardExpression BillBoardExpression { get; private set; }
    }

    public class BillboardHint : MonoBehaviour
    {
        private const string TutorialLocalizationTemplateKey = "tutorial";
        private BillBoardInfo _billBoardInfo;
        /// <summary>
        /// Set by SetBillboardInfo and cleared in Update, so several calls within one frame redraw
        /// only once, using the last info.
        /// </summary>
        private bool _newContentAvailable;
        private GameObject _currentImage;

        public UnityEngine.UI.Text Title;
        public UnityEngine.UI.Text Body;
        public GameObject ImageHolder;

        public void Start()
        {
            UpdateContent();
        }

        private void UpdateContent()
        {
            ShowTitle();
            ShowContent();
            ShowImage();
        }

        private void ShowImage()
        {
            if (_currentImage != null)
            {
                _currentImage.SetActive(false);
            }

            // The image is the ImageHolder child whose name equals the expression enum's ToString
            // text. The previous image was hidden above, so one image shows at a time.
            _currentImage = ImageHolder.transform.FindChild(_billBoardInfo.BillBoardExpression.ToString()).gameObject;
            _currentImage.SetActive(true);
        }

        private void ShowContent()
        {
            var parameters = new Dictionary<string, object>
            {
                {TutorialLocalizationTemplateKey, _billBoardInfo.ContentKey}
            };
            Body.GetComponent<LabelLocalization>().RefreshTemplate(parameters);
        }

        private void ShowTitle()
        {
            // A null or empty key hides the whole title object instead of showing an empty label.
            if (string.IsNullOrEmpty(_billBoardInfo.TitleKey))
            {
                Title.gameObject.SetActive(false);
                return;
            }

            var parameters = new Dictionary<string, object>
            {
                {TutorialLocalizationTemplateKey, _billBoardInfo.TitleKey}
            };
            Title.GetComponent<LabelLocalization>().RefreshTemplate(parameters);
            Title.gameObject.SetActive(true);
        }

        public void SetBillboardInfo(BillBoardInfo billBoardInfo)
        {
            _billBoardInfo = billBoardInfo;
            _newContentAvailable = true;
        }

        public void Update()
        {
            if (!_newContentAvailable)
            {
                return;
            }

            _newContentAvailable = false;
            UpdateContent();
        }
    }
}
