// Stand-in for UnityEngine.UI's Slider: a value kept within a range, whose change calls onValueChanged.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// A slider. Its value stays between minValue and maxValue (rounded when wholeNumbers is set), and every
    /// change calls the onValueChanged listeners.
    /// </summary>
    public class Slider : Selectable
    {
        private float _minValue;
        private float _maxValue = 1f;
        private bool _wholeNumbers;
        private float _value;

        /// <summary>
        /// The event a slider sends with its new value.
        /// </summary>
        public class SliderEvent : UnityEvent<float>
        {
        }

        /// <summary>
        /// Called with the new value each time it changes.
        /// </summary>
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        /// <summary>
        /// The lowest value, 0 unless set.
        /// </summary>
        public float minValue
        {
            get { return _minValue; }
            set
            {
                _minValue = value;
                Set(_value);
            }
        }

        /// <summary>
        /// The highest value, 1 unless set.
        /// </summary>
        public float maxValue
        {
            get { return _maxValue; }
            set
            {
                _maxValue = value;
                Set(_value);
            }
        }

        /// <summary>
        /// Whether the value is rounded to whole numbers.
        /// </summary>
        public bool wholeNumbers
        {
            get { return _wholeNumbers; }
            set
            {
                _wholeNumbers = value;
                Set(_value);
            }
        }

        /// <summary>
        /// The current value, kept within the range.
        /// </summary>
        public float value
        {
            get { return _value; }
            set { Set(value); }
        }

        /// <summary>
        /// The value as a fraction of the range: 0 at minValue, 1 at maxValue.
        /// </summary>
        public float normalizedValue
        {
            get { return _minValue == _maxValue ? 0f : Math.Clamp((_value - _minValue) / (_maxValue - _minValue), 0f, 1f); }
            set { Set(_minValue + (_maxValue - _minValue) * Math.Clamp(value, 0f, 1f)); }
        }

        private void Set(float input)
        {
            float next = Math.Clamp(input, Math.Min(_minValue, _maxValue), Math.Max(_minValue, _maxValue));
            if (_wholeNumbers)
            {
                next = (float)Math.Round(next);
            }
            if (next != _value)
            {
                _value = next;
                onValueChanged.Invoke(next);
            }
        }
    }
}
