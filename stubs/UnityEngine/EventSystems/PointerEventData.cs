// Stand-in for UnityEngine.EventSystems' PointerEventData: the pointer state handed to click and drag handlers.

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// One pointer event: where the pointer is, whether it is dragging, and the selected object.
    /// </summary>
    public class PointerEventData
    {
        /// <summary>
        /// Makes an event for the given event system (which may be null).
        /// </summary>
        public PointerEventData(EventSystem eventSystem)
        {
        }

        /// <summary>
        /// The pointer's screen position in pixels.
        /// </summary>
        public Vector2 position { get; set; }

        /// <summary>
        /// True while the pointer is dragging.
        /// </summary>
        public bool dragging { get; set; }

        /// <summary>
        /// The object selected when the event happens, or null.
        /// </summary>
        public GameObject selectedObject { get; set; }
    }
}
