/*
 * A Button that shows one answer string and can be hidden or tinted to mark an answer right or
 * wrong. Show and SetAnswer store their values in fields, so calls made before Awake are kept, and
 * Start applies both again once the image and text have been found.
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace Assets.Scripts.Ui.Widgets
{
    public class AnswerButtonView : Button
    {
        private bool _shown = true;

        private Image  _image;
        private Text   _text;
        private string _answer;

        public RectTransform RectTransform { get; private set; }

        private void Awake()
        {
            RectTransform = GetComponent<RectTransform>();
            // The button's target graphic must be an Image, or this cast throws.
            _image = (Image)targetGraphic;
            _text = GetComponentInChildren<Text>();
        }

        private void Start()
        {
            Show( _shown );
            SetAnswer( _answer );
        }

        public void SetAnswer( string answer )
        {
            _answer = answer;

            if (_text != null)
                _text.text = answer;
        }

        public void Show(bool show)
        {
            _shown = show;

            if (_image == null)
                return;

            _image.enabled = show;
            _text.enabled = show;
        }

        public void ClearAnswerColor()
        {
            _image.color = Color.white;
        }

        public void SetCorrectAnswer( bool correct )
        {
            _image.color = correct ? Colors.CorrectAnswer : Colors.IncorrectAnswer;
        }
    }
}
