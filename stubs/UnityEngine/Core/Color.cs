// Stand-in for UnityEngine's Color, Rect, Ray, RaycastHit and Mathf: plain values and the math the game uses.
using System;

namespace UnityEngine
{
    /// <summary>
    /// An RGBA colour with float channels in 0..1.
    /// </summary>
    public struct Color
    {
        /// <summary>Channels.</summary>
        public float r, g, b, a;

        /// <summary>Opaque colour.</summary>
        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        /// <summary>Colour with alpha.</summary>
        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        /// <summary>(1, 1, 1, 1).</summary>
        public static Color white
        {
            get { return new Color(1f, 1f, 1f); }
        }

        /// <summary>(0, 0, 0, 1).</summary>
        public static Color black
        {
            get { return new Color(0f, 0f, 0f); }
        }

        /// <summary>(0, 0, 1, 1).</summary>
        public static Color blue
        {
            get { return new Color(0f, 0f, 1f); }
        }

        /// <summary>(0, 1, 0, 1).</summary>
        public static Color green
        {
            get { return new Color(0f, 1f, 0f); }
        }

        /// <summary>(1, 0.92, 0.016, 1), Unity's yellow.</summary>
        public static Color yellow
        {
            get { return new Color(1f, 0.92156863f, 0.015686275f); }
        }

        /// <summary>Colour between a and b at t, with t clamped to 0..1.</summary>
        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        /// <summary>Channel-wise sum (not clamped).</summary>
        public static Color operator +(Color x, Color y)
        {
            return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
        }

        /// <summary>Equal channels.</summary>
        public static bool operator ==(Color x, Color y)
        {
            return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
        }

        /// <summary>Some channel differs.</summary>
        public static bool operator !=(Color x, Color y)
        {
            return !(x == y);
        }

        /// <summary>Channel equality.</summary>
        public override bool Equals(object other)
        {
            return other is Color && this == (Color)other;
        }

        /// <summary>Hash of the channels.</summary>
        public override int GetHashCode()
        {
            return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1);
        }

        /// <summary>"RGBA(r, g, b, a)" as Unity prints it.</summary>
        public override string ToString()
        {
            return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    /// <summary>
    /// A rectangle by its lower-left corner and size.
    /// </summary>
    public struct Rect
    {
        /// <summary>Lower-left corner.</summary>
        public float x, y;

        /// <summary>Size.</summary>
        public float width, height;

        /// <summary>Makes a rectangle from corner and size.</summary>
        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        /// <summary>(width, height).</summary>
        public Vector2 size
        {
            get { return new Vector2(width, height); }
        }
    }

    /// <summary>
    /// A half-line: an origin and a unit direction.
    /// </summary>
    public struct Ray
    {
        private Vector3 _direction;

        /// <summary>Makes a ray; the direction is normalised.</summary>
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            _direction = direction.normalized;
        }

        /// <summary>Where the ray starts.</summary>
        public Vector3 origin { get; set; }

        /// <summary>Unit direction of the ray.</summary>
        public Vector3 direction
        {
            get { return _direction; }
            set { _direction = value.normalized; }
        }

        /// <summary>The point at distance along the ray.</summary>
        public Vector3 GetPoint(float distance)
        {
            return origin + _direction * distance;
        }
    }

    /// <summary>
    /// What Physics.Raycast hit: the collider, the point and the distance along the ray.
    /// </summary>
    public struct RaycastHit
    {
        /// <summary>The collider hit.</summary>
        public Collider collider { get; internal set; }

        /// <summary>World point where the ray entered the collider.</summary>
        public Vector3 point { get; internal set; }

        /// <summary>Distance from the ray's origin to the point.</summary>
        public float distance { get; internal set; }
    }

    /// <summary>
    /// Float math helpers.
    /// </summary>
    public static class Mathf
    {
        /// <summary>Absolute value.</summary>
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        /// <summary>Absolute value.</summary>
        public static int Abs(int value)
        {
            return Math.Abs(value);
        }

        /// <summary>Value limited to 0..1.</summary>
        public static float Clamp01(float value)
        {
            return value < 0f ? 0f : value > 1f ? 1f : value;
        }

        /// <summary>Value limited to min..max.</summary>
        public static int Clamp(int value, int min, int max)
        {
            return value < min ? min : value > max ? max : value;
        }

        /// <summary>Value between a and b at t, with t clamped to 0..1.</summary>
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp01(t);
        }

        /// <summary>Smaller of two.</summary>
        public static float Min(float a, float b)
        {
            return a < b ? a : b;
        }

        /// <summary>Larger of two.</summary>
        public static int Max(int a, int b)
        {
            return a > b ? a : b;
        }

        /// <summary>Largest whole number not above f.</summary>
        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }
    }
}
