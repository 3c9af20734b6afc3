/*
 * Raises the event system's drag threshold in proportion to screen dpi.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scripts.Utils
{
    public class DragThresholdUtil : MonoBehaviour {

        const float MEDIUM_SIZE_SCREEN_DPI = 160;

        public void Start() {
            var currentDragThreshold = EventSystem.current.pixelDragThreshold;
            // For example, a threshold of 5 at 480 dpi gives 15. At 120 dpi the computed 3 loses
            // to the original 5 under Max.
            EventSystem.current.pixelDragThreshold = Mathf.Max(currentDragThreshold, (int) (currentDragThreshold * Screen.dpi / MEDIUM_SIZE_SCREEN_DPI));
        }
    }
}
