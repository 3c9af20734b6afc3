using UnityEngine;

namespace Garvotor.UI
{
    /// <summary>
    /// Gradient effect of a UI graphic: holds the gradient the graphic is tinted with.
    /// </summary>
    public class UIGradient : MonoBehaviour
    {
        public Gradient EffectGradient;
    }
}
