// Stand-in only: fills a new game script's engine-typed fields with blank objects, as a prefab saved in the editor would.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// When AddComponent adds one of the game's scripts, each public or [SerializeField] field that is null and has an
    /// engine type gets a blank object named after the field: a child GameObject of that name for GameObject, Transform
    /// and component fields, a blank asset for asset fields, an empty array or list for collections of engine types.
    /// A direct child that already has the field's name is used instead of a new one.
    /// </summary>
    internal static class Placeholders
    {
        private static readonly Assembly _engine = typeof(Object).Assembly;

        /// <summary>Fills the null engine-typed fields of a game script (engine components are left alone).</summary>
        internal static void Fill(Component owner)
        {
            for (Type t = owner.GetType(); t.Assembly != _engine; t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
                    if (serialized && !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute), false) && field.GetValue(owner) == null)
                    {
                        object blank = Blank(owner, field.FieldType, field.Name);
                        if (blank != null)
                        {
                            field.SetValue(owner, blank);
                        }
                    }
                }
            }
        }

        private static object Blank(Component owner, Type type, string name)
        {
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 && type.GetElementType().Assembly == _engine ? Array.CreateInstance(type.GetElementType(), 0) : null;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return type.GetGenericArguments()[0].Assembly == _engine ? Activator.CreateInstance(type) : null;
            }
            if (type.Assembly != _engine || type.IsAbstract || type.IsInterface || type.IsValueType || typeof(Delegate).IsAssignableFrom(type))
            {
                return null;
            }
            if (type == typeof(GameObject))
            {
                return Child(owner, name);
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject child = Child(owner, name);
                return child.GetComponent(type) ?? child.AddComponent(type);
            }
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
            {
                return null;
            }
            object value = Activator.CreateInstance(type, true);
            Object asset = value as Object;
            if (asset != null)
            {
                asset.name = name;
            }
            return value;
        }

        /// <summary>The direct child with the name, made (with a RectTransform under a UI object) when missing.</summary>
        private static GameObject Child(Component owner, string name)
        {
            Transform parent = owner.transform;
            Transform existing = parent.Find(name);
            if (existing != null)
            {
                return existing.gameObject;
            }
            GameObject child = new GameObject(name, parent is RectTransform, parent.gameObject.IsAsset);
            child.transform.SetParent(parent, false);
            return child;
        }
    }
}
