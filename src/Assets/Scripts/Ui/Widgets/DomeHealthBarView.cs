/*
 * Health bar that follows a world target on screen. Awake finds the fill and text children by name
 * and records the fill's starting width as full health. SetMaxValue must be called before any
 * value is set, because each value is drawn as a share of that maximum. SetTarget must be called
 * before UpdatePosition.
 */
using Garvotor.UI;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace Assets.Scripts.Ui.Widgets
{
	public class DomeHealthBarView : MonoBehaviour, IHealthBarView
	{
		private RectTransform _barTransform;
		private Transform _target;
		private float _maxValue;
		private Text _healthText;
		private UIStroke _healthStroke;
		private Image _fillImage;
		private Transform _thisTransform;
		private float _initialWidth;

		public void Awake()
		{
			_thisTransform = transform;
			_barTransform = _thisTransform.Find("DomeLifeBarFill").GetComponent<RectTransform>();
			var lifeTextT = transform.Find( "DomoLifeText" );
			_healthText = lifeTextT.GetComponent<Text>();
			_healthStroke = lifeTextT.GetComponent<UIStroke>();
			_fillImage = _barTransform.GetComponent<Image>();
			_initialWidth = _barTransform.rect.width;
		}

		public void SetValue( int value )
		{
			SetBarValue( _barTransform, value, _maxValue );
			_healthText.text = value.ToString();
		}

		public void SetInitialValue( int value )
		{
			SetBarValue( _barTransform, value, _maxValue );
		}

		public void SetMaxValue( int value )
		{
			_maxValue = value;
		}

		public void SetTarget( Transform target )
		{
			_target = target;
		}

		public void UpdatePosition()
		{
			// Converts the target's world position to a screen point through the main camera.
			_thisTransform.position = Camera.main.WorldToScreenPoint( _target.position );
		}

		public GameObject GetGameObject()
		{
			return gameObject;
		}

		private void SetBarValue(RectTransform rectTransform, float value, float max)
		{
			// Example: a fill 200 wide with a max of 1000 and a value of 250 becomes 50 wide.
			var newWidth = value * _initialWidth / max;
			rectTransform.sizeDelta = new Vector2(newWidth, rectTransform.rect.height);
		}

		public void SetColor( bool isLocal )
		{
			var color = isLocal ? Colors.PlayerLocalColor : Colors.PlayerRemoteColor;
			_healthStroke.EffectColor = color;
			// Local and remote players get different stroke and fill colors.
			_fillImage.color = color;
		}
	}
}
