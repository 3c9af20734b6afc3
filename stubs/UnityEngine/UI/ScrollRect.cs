// Stand-in for UnityEngine.UI's ScrollRect: holds the scroll position and velocity; nothing moves by itself.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A scroll view. Its normalized position (0 to 1 on each axis, 1 at the top) is held as set, and each
    /// change calls the onValueChanged listeners.
    /// </summary>
    public class ScrollRect : UIBehaviour
    {
        private Vector2 _normalizedPosition;

        /// <summary>
        /// The event a scroll view sends with its new normalized position.
        /// </summary>
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        /// <summary>
        /// Called with the new normalized position each time it changes.
        /// </summary>
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        /// <summary>
        /// The RectTransform that scrolls.
        /// </summary>
        public RectTransform content { get; set; }

        /// <summary>
        /// The scrolling speed in pixels per second.
        /// </summary>
        public Vector2 velocity { get; set; }

        /// <summary>
        /// The scroll position on both axes.
        /// </summary>
        public Vector2 normalizedPosition
        {
            get { return _normalizedPosition; }
            set
            {
                if (value != _normalizedPosition)
                {
                    _normalizedPosition = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        /// <summary>
        /// The vertical scroll position: 1 at the top, 0 at the bottom.
        /// </summary>
        public float verticalNormalizedPosition
        {
            get { return _normalizedPosition.y; }
            set { normalizedPosition = new Vector2(_normalizedPosition.x, value); }
        }
    }
}
