// Stand-in for UnityEngine.UI's Selectable: the interactable flag and target graphic shared by buttons, toggles and sliders.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Base of the UI controls a player can use.
    /// </summary>
    public class Selectable : UIBehaviour
    {
        private Graphic _targetGraphic;

        /// <summary>
        /// Whether the control accepts input, true unless set.
        /// </summary>
        public bool interactable { get; set; } = true;

        /// <summary>
        /// The graphic that shows the control's state; when none is set, the first Graphic on the same object
        /// (as Unity's editor sets it when the control is added).
        /// </summary>
        public Graphic targetGraphic
        {
            get { return _targetGraphic != null ? _targetGraphic : (_targetGraphic = GetComponent<Graphic>()); }
            set { _targetGraphic = value; }
        }

        /// <summary>
        /// The target graphic as an Image, or null when it is something else.
        /// </summary>
        public Image image
        {
            get { return targetGraphic as Image; }
            set { targetGraphic = value; }
        }

        /// <summary>
        /// The Animator on the same object, or null.
        /// </summary>
        public Animator animator
        {
            get { return GetComponent<Animator>(); }
        }

        /// <summary>
        /// True when the control accepts input.
        /// </summary>
        public bool IsInteractable()
        {
            return interactable;
        }
    }
}
