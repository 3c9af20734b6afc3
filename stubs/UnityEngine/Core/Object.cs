// Stand-in for UnityEngine.Object: a named engine object that compares equal to null once destroyed.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object. It has a name, can be cloned with Instantiate and removed with Destroy;
    /// a destroyed object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        private string _name = "";

        /// <summary>True once Destroy has taken effect.</summary>
        internal bool IsDestroyed;

        /// <summary>The object's name (a component shares its GameObject's name).</summary>
        public virtual string name
        {
            get { return _name; }
            set { _name = value ?? ""; }
        }

        /// <summary>Makes a clone of the object: a deep copy of a GameObject hierarchy, or a shallow copy of an asset.</summary>
        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, null);
        }

        /// <summary>Makes a clone of the object and puts it under the parent.</summary>
        public static Object Instantiate(Object original, Transform parent)
        {
            return Cloner.Clone(original, parent);
        }

        /// <summary>Makes a clone of the object and returns it as the same type.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null);
        }

        /// <summary>Makes a clone of the object under the parent and returns it as the same type.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent);
        }

        /// <summary>Destroys the object at the end of the current frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Engine.QueueDestroy(obj);
            }
        }

        /// <summary>True when both are null or destroyed, or both are the same live object.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.IsDestroyed;
            bool bNull = (object)b == null || b.IsDestroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        /// <summary>The opposite of ==.</summary>
        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>True for a live object.</summary>
        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }

        /// <summary>Equality with the same null rule as ==.</summary>
        public override bool Equals(object other)
        {
            return other == null ? this == null : other is Object && this == (Object)other;
        }

        /// <summary>Hash of the reference.</summary>
        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        /// <summary>The name and the type, as Unity prints objects.</summary>
        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }
    }
}
