// Stand-in for UnityEngine.Resources: a table of placeholder assets that the host fills by path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Assets by path. The host registers placeholder prefabs and assets; Load finds them, a missing path gives null.
    /// Paths ignore case, as in Unity.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Makes a new prefab asset (a GameObject outside the scene) and registers it under the path.</summary>
        public static GameObject CreatePrefab(string path)
        {
            int slash = path.LastIndexOf('/');
            GameObject prefab = new GameObject(path.Substring(slash + 1), false, true);
            _assets[path] = prefab;
            return prefab;
        }

        /// <summary>Registers an asset (TextAsset, Material, AudioClip, Sprite, ...) under the path.</summary>
        public static void Register(string path, Object asset)
        {
            _assets[path] = asset;
        }

        /// <summary>The asset registered under the path, or null.</summary>
        public static Object Load(string path)
        {
            Object asset;
            return _assets.TryGetValue(path, out asset) ? asset : null;
        }

        /// <summary>The asset under the path if it is of the type (for a component type, the prefab's component), or null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            return Match(Load(path), systemTypeInstance);
        }

        /// <summary>The asset under the path as T (for a component type, the prefab's component), or null.</summary>
        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        /// <summary>All assets of type T registered in the folder (and the prefab registered exactly under the path).</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = path.TrimEnd('/') + "/";
            List<T> found = new List<T>();
            foreach (KeyValuePair<string, Object> entry in _assets)
            {
                if (string.Equals(entry.Key, path, StringComparison.OrdinalIgnoreCase) || entry.Key.StartsWith(folder, StringComparison.OrdinalIgnoreCase))
                {
                    T asset = Match(entry.Value, typeof(T)) as T;
                    if (asset != null)
                    {
                        found.Add(asset);
                    }
                }
            }
            return found.ToArray();
        }

        /// <summary>Forgets every registered asset.</summary>
        internal static void Clear()
        {
            _assets.Clear();
        }

        private static Object Match(Object asset, Type type)
        {
            if (asset == null)
            {
                return null;
            }
            if (type.IsInstanceOfType(asset))
            {
                return asset;
            }
            GameObject prefab = asset as GameObject;
            if (prefab != null && typeof(Component).IsAssignableFrom(type))
            {
                return prefab.GetComponent(type);
            }
            return null;
        }
    }
}
