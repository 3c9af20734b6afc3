// Stand-in for UnityEngine.EventSystems' pointer handler interfaces: a component implements one to receive that event.

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Receives a click (press and release on the same object).
    /// </summary>
    public interface IPointerClickHandler
    {
        /// <summary>
        /// Called when the object is clicked.
        /// </summary>
        void OnPointerClick(PointerEventData eventData);
    }

    /// <summary>
    /// Receives the start of a drag.
    /// </summary>
    public interface IBeginDragHandler
    {
        /// <summary>
        /// Called once when a drag starts on the object.
        /// </summary>
        void OnBeginDrag(PointerEventData eventData);
    }

    /// <summary>
    /// Receives each pointer move of a drag.
    /// </summary>
    public interface IDragHandler
    {
        /// <summary>
        /// Called each time the dragging pointer moves.
        /// </summary>
        void OnDrag(PointerEventData eventData);
    }

    /// <summary>
    /// Receives the end of a drag.
    /// </summary>
    public interface IEndDragHandler
    {
        /// <summary>
        /// Called once when the drag ends.
        /// </summary>
        void OnEndDrag(PointerEventData eventData);
    }
}
