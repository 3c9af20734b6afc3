// Stand-in for UnityEngine.UI's Image: holds a sprite and a fill amount; nothing is drawn.

namespace UnityEngine.UI
{
    /// <summary>
    /// A UI picture.
    /// </summary>
    public class Image : Graphic
    {
        private float _fillAmount = 1f;

        /// <summary>
        /// The sprite shown.
        /// </summary>
        public Sprite sprite { get; set; }

        /// <summary>
        /// How much of a filled image shows, kept between 0 and 1.
        /// </summary>
        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = System.Math.Clamp(value, 0f, 1f); }
        }
    }
}
