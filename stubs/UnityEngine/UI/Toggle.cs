// Stand-in for UnityEngine.UI's Toggle: an on/off switch whose change calls onValueChanged.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A check box. Setting isOn to a new value calls the onValueChanged listeners; a click flips it.
    /// </summary>
    public class Toggle : Selectable, IPointerClickHandler
    {
        private bool _isOn = true;

        /// <summary>
        /// The event a toggle sends with its new value.
        /// </summary>
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        /// <summary>
        /// Called with the new value each time it changes.
        /// </summary>
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        /// <summary>
        /// Whether the toggle is on, true unless set.
        /// </summary>
        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn != value)
                {
                    _isOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        /// <summary>
        /// Flips the toggle when it is active and interactable.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
            {
                isOn = !isOn;
            }
        }
    }
}
