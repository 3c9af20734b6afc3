// Stand-in for UnityEngine.UI's Graphic: the colour and material of a UI element; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Base of the visible UI elements: it holds their colour and material.
    /// </summary>
    public abstract class Graphic : UIBehaviour
    {
        private static Material _defaultGraphicMaterial;
        private Material _material;

        /// <summary>
        /// The material UI elements use when none is set.
        /// </summary>
        public static Material defaultGraphicMaterial
        {
            get { return _defaultGraphicMaterial ?? (_defaultGraphicMaterial = new Material { name = "Default UI Material" }); }
        }

        /// <summary>
        /// The element's colour, white unless set.
        /// </summary>
        public Color color { get; set; } = Color.white;

        /// <summary>
        /// The element's own material, or the default material when none is set.
        /// </summary>
        public Material material
        {
            get { return _material ?? defaultGraphicMaterial; }
            set { _material = value; }
        }

        /// <summary>
        /// The RectTransform of the element's GameObject.
        /// </summary>
        public RectTransform rectTransform
        {
            get { return GetComponent<RectTransform>(); }
        }
    }
}
