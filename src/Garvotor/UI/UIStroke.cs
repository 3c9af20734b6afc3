using UnityEngine;

namespace Garvotor.UI
{
    /// <summary>
    /// Outline effect of a UI text: holds the colour the outline is drawn in.
    /// </summary>
    public class UIStroke : MonoBehaviour
    {
        public Color EffectColor;
    }
}
