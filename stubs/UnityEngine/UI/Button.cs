// Stand-in for UnityEngine.UI's Button: a click on it calls the onClick listeners.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A push button. The host clicks it through OnPointerClick, which does nothing when the button is
    /// inactive or not interactable.
    /// </summary>
    public class Button : Selectable, IPointerClickHandler
    {
        /// <summary>
        /// The event a button sends when clicked.
        /// </summary>
        public class ButtonClickedEvent : UnityEvent
        {
        }

        /// <summary>
        /// Called when the button is clicked.
        /// </summary>
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        /// <summary>
        /// Calls the onClick listeners when the button is active and interactable.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
            {
                onClick.Invoke();
            }
        }
    }
}
