// Stand-in for UnityEngine.EventSystems' EventSystem: holds the drag threshold; the host delivers the input itself.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The scene's input hub. Only its settings are kept: the host calls the handler interfaces directly.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> Enabled = new List<EventSystem>();

        /// <summary>
        /// The event system enabled last, or null when none is enabled.
        /// </summary>
        public static EventSystem current
        {
            get { return Enabled.Count > 0 ? Enabled[Enabled.Count - 1] : null; }
        }

        /// <summary>
        /// How far, in pixels, a pointer must move before a press becomes a drag.
        /// </summary>
        public int pixelDragThreshold { get; set; } = 10;

        private void OnEnable()
        {
            Enabled.Add(this);
        }

        private void OnDisable()
        {
            Enabled.Remove(this);
        }
    }
}
