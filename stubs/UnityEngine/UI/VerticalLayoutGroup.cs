// Stand-in for UnityEngine.UI's VerticalLayoutGroup: reports the height its children need when stacked.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Stacks its children from top to bottom.
    /// </summary>
    public class VerticalLayoutGroup : UIBehaviour
    {
        /// <summary>
        /// The sum of the heights of the active child RectTransforms.
        /// </summary>
        public float preferredHeight
        {
            get
            {
                float height = 0f;
                foreach (Transform child in transform)
                {
                    RectTransform rect = child as RectTransform;
                    if (rect != null && child.gameObject.activeSelf)
                    {
                        height += rect.rect.height;
                    }
                }
                return height;
            }
        }
    }
}
