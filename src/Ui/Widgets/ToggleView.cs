/*
 * Two-label yes/no switch that flips on each pointer click. It slides its Background between two x
 * positions and swaps the label colors with DOTween. Positions are captured in Awake, and changes
 * made before Start snap into place instead of animating.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Utils;
using DG.Tweening;

namespace Ui.Widgets
{
    public class ToggleView : MonoBehaviour, IPointerClickHandler
    {   
        private const float TweenDuration = 0.2f;
        private const int OffsetX = -17;
        public event ToggleHandler OnToggle;
        public Text LabelNo;
        public Text LabelYes;
        public Image Background;

        private bool _isOn;
        private float _backgroundNotCheckedX;
        private float _backgroundCheckedX;
        private bool _isAnimationOff;

        private void Awake()
        {
            // Stays true until Start, so IsOn calls during initialisation use a zero-length tween.
            _isAnimationOff = true;
            _backgroundCheckedX = Background.transform.localPosition.x;
            // The off position lies one background width plus OffsetX to the right of the
            // starting, on position; for example, width 100 at x 0 gives 83.
            _backgroundNotCheckedX = _backgroundCheckedX + Background.rectTransform.rect.width + OffsetX;
        }

        private void Start()
        {
            _isAnimationOff = false;
        }

        public bool IsOn()
        {
            return _isOn;
        }

        public void IsOn(bool newValue)
        {
            _isOn = newValue;
            if (_isOn)
            {
                UpdateUiWhenOn();
            }
            else
            {
                UpdateUiWhenOff();
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // The value changes and the animation starts before OnToggle fires, so handlers read
            // the new state.
            IsOn(!IsOn());
            if (OnToggle != null)
            {
                OnToggle(this);
            }
        }

        private void UpdateUiWhenOn()
        {
            // When on, the yes label takes the inverted color and the no label the normal one; off
            // swaps them.
            Animate(Colors.LabelInvertedColor, Colors.LabelColor, _backgroundCheckedX);
        }

        private void UpdateUiWhenOff()
        {
            Animate(Colors.LabelColor, Colors.LabelInvertedColor, _backgroundNotCheckedX);
        }

        private void Animate(Color labelYesColor, Color labelNoColor, float backgroundX)
        {
            float tweenDuration = _isAnimationOff ? 0 : TweenDuration;
            LabelYes.DOColor(labelYesColor, tweenDuration);
            LabelNo.DOColor(labelNoColor, tweenDuration);
            Background.transform.DOLocalMoveX(backgroundX, tweenDuration).SetEase(Ease.InOutCubic);
        }
    }
}
