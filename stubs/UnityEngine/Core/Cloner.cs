// Stand-in for Unity's Instantiate: deep clone of a GameObject hierarchy by reflection, with references into the hierarchy remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Clones objects for Object.Instantiate. A GameObject (or a component's GameObject) is copied with all its children
    /// and components, field by field; fields that point into the copied hierarchy are pointed at the copies.
    /// </summary>
    internal static class Cloner
    {
        private const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly MethodInfo _memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>The clone of original, put under parent (local pose kept) when one is given.</summary>
        internal static Object Clone(Object original, Transform parent)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Component component = original as Component;
            GameObject source = component != null ? component.gameObject : original as GameObject;
            if (source == null)
            {
                Object copy = (Object)_memberwiseClone.Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component[]> pairs = new List<Component[]>();
            GameObject root = CloneTree(source, map, pairs);
            root.name = source.name + "(Clone)";
            foreach (Component[] pair in pairs)
            {
                CopyFields(pair[0], pair[1], map);
            }
            if (parent != null)
            {
                root.transform.SetParentQuiet(parent);
            }
            if (parent == null || !parent.gameObject.IsAsset)
            {
                Enter(root);
                Wake(root);
            }
            return (Object)map[original];
        }

        /// <summary>Copies the object and its children: names, tags, active flags, poses and empty components.</summary>
        private static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<Component[]> pairs)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform, true);
            copy.tag = source.tag;
            copy.SetActiveQuiet(source.activeSelf);
            copy.transform.CopyPose(source.transform);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.Components)
            {
                if (c is Transform || c.IsDestroyed)
                {
                    continue;
                }
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.Owner = copy;
                copy.Components.Add(cc);
                map[c] = cc;
                pairs.Add(new[] { c, cc });
            }
            foreach (Transform child in source.transform.Children)
            {
                CloneTree(child.gameObject, map, pairs).transform.SetParentQuiet(copy.transform);
            }
            return copy;
        }

        /// <summary>Puts the cloned objects into the scene, parents first.</summary>
        private static void Enter(GameObject go)
        {
            go.IsAsset = false;
            Engine.Register(go);
            foreach (Transform child in go.transform.Children)
            {
                Enter(child.gameObject);
            }
        }

        /// <summary>Starts the lifecycle of the cloned components (Awake/OnEnable on active objects), parents first.</summary>
        private static void Wake(GameObject go)
        {
            foreach (Component c in go.Components.ToArray())
            {
                Engine.Added(c);
            }
            foreach (Transform child in go.transform.Children.ToArray())
            {
                Wake(child.gameObject);
            }
        }

        /// <summary>Copies every instance field declared below Component, remapping references.</summary>
        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(InstanceFields))
                {
                    field.SetValue(to, Remap(field.GetValue(from), map));
                }
            }
        }

        /// <summary>
        /// The value for the clone: objects of the hierarchy become their copies, arrays and lists are copied,
        /// engine helper classes (events, curves) are copied deeply, anything else is shared.
        /// </summary>
        private static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null || value.GetType().IsValueType || value is string || value is Delegate)
            {
                return value;
            }
            object mapped;
            if (map.TryGetValue(value, out mapped))
            {
                return mapped;
            }
            if (value is Object)
            {
                return value;
            }
            Type type = value.GetType();
            Array array = value as Array;
            if (array != null)
            {
                Array arrayCopy = (Array)array.Clone();
                map[value] = arrayCopy;
                for (int i = 0; i < array.Length; i++)
                {
                    arrayCopy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return arrayCopy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList listCopy = (IList)Activator.CreateInstance(type);
                map[value] = listCopy;
                foreach (object item in (IList)value)
                {
                    listCopy.Add(Remap(item, map));
                }
                return listCopy;
            }
            if (type.Assembly == typeof(Object).Assembly)
            {
                object copy = _memberwiseClone.Invoke(value, null);
                map[value] = copy;
                for (Type t = type; t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(InstanceFields))
                    {
                        field.SetValue(copy, Remap(field.GetValue(value), map));
                    }
                }
                return copy;
            }
            return value;
        }
    }
}
