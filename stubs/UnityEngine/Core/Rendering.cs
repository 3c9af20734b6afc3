// Stand-in for UnityEngine's rendering objects (Renderer, Material, textures, sprites, fonts, canvases): plain holders, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Draws its GameObject with a material; here it only holds the material and property block.
    /// </summary>
    public class Renderer : Component
    {
        private Material _material;
        private MaterialPropertyBlock _block = new MaterialPropertyBlock();

        /// <summary>Whether the renderer draws.</summary>
        public bool enabled { get; set; } = true;

        /// <summary>This renderer's own material: a read copies the assigned (or a blank) material unless it is already this renderer's copy, as Unity does.</summary>
        public Material material
        {
            get
            {
                if (_material == null || _material.InstanceOwner != this)
                {
                    _material = _material == null ? new Material() : new Material(_material);
                    _material.InstanceOwner = this;
                }
                return _material;
            }
            set { _material = value; }
        }

        /// <summary>Copies this renderer's property values into the block.</summary>
        public void GetPropertyBlock(MaterialPropertyBlock properties)
        {
            properties.CopyFrom(_block);
        }

        /// <summary>Sets this renderer's property values from the block.</summary>
        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            _block.CopyFrom(properties);
        }
    }

    /// <summary>
    /// Shader settings for drawing: colour, texture and named values.
    /// </summary>
    public class Material : Object
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        /// <summary>The renderer this material is the own copy of, if any.</summary>
        internal Renderer InstanceOwner;

        /// <summary>A blank material.</summary>
        public Material()
        {
            color = Color.white;
            mainTextureScale = Vector2.one;
        }

        /// <summary>A copy of another material.</summary>
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
            mainTextureScale = source.mainTextureScale;
            renderQueue = source.renderQueue;
            _values = new Dictionary<string, object>(source._values);
        }

        /// <summary>Main colour.</summary>
        public Color color { get; set; }

        /// <summary>Main texture.</summary>
        public Texture mainTexture { get; set; }

        /// <summary>Offset of the main texture.</summary>
        public Vector2 mainTextureOffset { get; set; }

        /// <summary>Scale of the main texture.</summary>
        public Vector2 mainTextureScale { get; set; }

        /// <summary>Drawing order of the material.</summary>
        public int renderQueue { get; set; } = 2000;

        /// <summary>Sets a named integer value.</summary>
        public void SetInt(string name, int value)
        {
            _values[name] = value;
        }

        /// <summary>The offset of the named texture (zero when never set).</summary>
        public Vector2 GetTextureOffset(string name)
        {
            object value;
            return _values.TryGetValue(name + "_ST", out value) ? (Vector2)value : Vector2.zero;
        }

        /// <summary>Sets the offset of the named texture.</summary>
        public void SetTextureOffset(string name, Vector2 value)
        {
            _values[name + "_ST"] = value;
        }
    }

    /// <summary>
    /// Per-renderer property values laid over the material.
    /// </summary>
    public class MaterialPropertyBlock
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        /// <summary>Sets a named colour.</summary>
        public void SetColor(string name, Color value)
        {
            _values[name] = value;
        }

        /// <summary>Sets a named number.</summary>
        public void SetFloat(string name, float value)
        {
            _values[name] = value;
        }

        /// <summary>Replaces the values with those of another block.</summary>
        internal void CopyFrom(MaterialPropertyBlock other)
        {
            if (other == this)
            {
                return;
            }
            _values.Clear();
            foreach (KeyValuePair<string, object> pair in other._values)
            {
                _values[pair.Key] = pair.Value;
            }
        }
    }

    /// <summary>
    /// An image asset (blank here).
    /// </summary>
    public class Texture : Object
    {
    }

    /// <summary>
    /// A picture for UI images (blank here).
    /// </summary>
    public class Sprite : Object
    {
    }

    /// <summary>
    /// A font asset (blank here).
    /// </summary>
    public class Font : Object
    {
    }

    /// <summary>
    /// A text file asset.
    /// </summary>
    public class TextAsset : Object
    {
        /// <summary>An empty text asset.</summary>
        public TextAsset() : this("")
        {
        }

        /// <summary>A text asset with the given contents.</summary>
        public TextAsset(string text)
        {
            this.text = text;
        }

        /// <summary>The contents.</summary>
        public string text { get; private set; }
    }

    /// <summary>
    /// How a canvas is placed on screen.
    /// </summary>
    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
        WorldSpace
    }

    /// <summary>
    /// The root of a UI tree.
    /// </summary>
    public class Canvas : Behaviour
    {
        /// <summary>How the canvas is placed on screen.</summary>
        public RenderMode renderMode { get; set; }
    }

    /// <summary>
    /// Groups UI elements to switch their interaction together.
    /// </summary>
    public class CanvasGroup : Behaviour
    {
        /// <summary>Whether the elements under it take input.</summary>
        public bool interactable { get; set; } = true;

        /// <summary>Whether groups above it are ignored.</summary>
        public bool ignoreParentGroups { get; set; }
    }

    /// <summary>
    /// Editor debug drawing; nothing is drawn here.
    /// </summary>
    public static class Gizmos
    {
        /// <summary>Colour for the next gizmos.</summary>
        public static Color color { get; set; }

        /// <summary>Transform for the next gizmos.</summary>
        public static Matrix4x4 matrix { get; set; }

        /// <summary>Would draw a wire box; does nothing.</summary>
        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }
    }

    /// <summary>
    /// Where text sits in its rectangle.
    /// </summary>
    public enum TextAnchor
    {
        UpperLeft
    }

    /// <summary>
    /// Colours of a GUI style state.
    /// </summary>
    public class GUIStyleState
    {
        /// <summary>Text colour.</summary>
        public Color textColor { get; set; }
    }

    /// <summary>
    /// Look of immediate-mode GUI text.
    /// </summary>
    public class GUIStyle
    {
        /// <summary>Where the text sits.</summary>
        public TextAnchor alignment { get; set; }

        /// <summary>Font size in pixels.</summary>
        public int fontSize { get; set; }

        /// <summary>The normal state.</summary>
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    /// <summary>
    /// Immediate-mode GUI; nothing is drawn here.
    /// </summary>
    public static class GUI
    {
        /// <summary>Would draw a label; does nothing.</summary>
        public static void Label(Rect position, string text, GUIStyle style)
        {
        }
    }
}
