// Stand-in for UnityEngine.EventSystems' UIBehaviour: the base of UI components, which live on a RectTransform.

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Base of every UI component; adding one gives its GameObject a RectTransform.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public abstract class UIBehaviour : MonoBehaviour
    {
        /// <summary>
        /// True when the component is enabled and its GameObject is active in the hierarchy.
        /// </summary>
        public bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }
}
