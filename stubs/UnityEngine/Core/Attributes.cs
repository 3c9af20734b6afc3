// Stand-in for the Unity attributes the game puts on its scripts; RequireComponent is honoured by AddComponent.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Asks AddComponent to add the named component types first when they are missing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>The required types (unused slots are null).</summary>
        public Type m_Type0, m_Type1, m_Type2;

        /// <summary>Requires one component type.</summary>
        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }

        /// <summary>Requires two component types.</summary>
        public RequireComponent(Type requiredComponent, Type requiredComponent2)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
        }

        /// <summary>Requires three component types.</summary>
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
            m_Type2 = requiredComponent3;
        }
    }

    /// <summary>
    /// Marks a private field as saved with the object; the placeholder fill treats it like a public field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>
    /// Hides a field in the inspector; no effect here.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    /// <summary>
    /// Adds space above a field in the inspector; no effect here.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute
    {
        /// <summary>Space in pixels.</summary>
        public readonly float height;

        /// <summary>Makes the attribute with the given space.</summary>
        public SpaceAttribute(float height)
        {
            this.height = height;
        }
    }

    /// <summary>
    /// Inspector tooltip of a field; no effect here.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        /// <summary>The tooltip text.</summary>
        public readonly string tooltip;

        /// <summary>Makes the attribute with the given text.</summary>
        public TooltipAttribute(string tooltip)
        {
            this.tooltip = tooltip;
        }
    }
}
