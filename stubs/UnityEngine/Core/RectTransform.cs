// Stand-in for UnityEngine.RectTransform: a Transform with a size and pivot; anchored position is the local x/y.
namespace UnityEngine
{
    /// <summary>
    /// The transform of a UI object. Anchors are taken as the parent's centre, so anchoredPosition is the local x and y,
    /// and rect comes from sizeDelta and pivot.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        /// <summary>Size of the rectangle (anchors are together, so this is its full size).</summary>
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        /// <summary>Pivot within the rectangle, (0.5, 0.5) is the centre.</summary>
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        /// <summary>Position of the pivot relative to the anchors: the local x and y.</summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>The rectangle in local space, from sizeDelta and pivot.</summary>
        public Rect rect
        {
            get
            {
                Vector2 size = sizeDelta;
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        /// <summary>Copies pose, size and pivot from another transform; used when cloning.</summary>
        internal override void CopyPose(Transform other)
        {
            base.CopyPose(other);
            RectTransform rect = other as RectTransform;
            if (rect != null)
            {
                sizeDelta = rect.sizeDelta;
                pivot = rect.pivot;
            }
        }
    }
}
