// Stand-in for UnityEngine.GameObject: a named holder of components with an active flag and a transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An object of the scene (or of a prefab asset): it carries components, the first of which is its Transform,
    /// and can be switched on and off.
    /// </summary>
    public sealed class GameObject : Object
    {
        /// <summary>The components in the order they were added; the first is the Transform.</summary>
        internal readonly List<Component> Components = new List<Component>();

        /// <summary>True for prefab assets and their children: they are not in the scene and get no messages.</summary>
        internal bool IsAsset;

        private bool _activeSelf = true;

        /// <summary>Makes an empty scene object named "New Game Object".</summary>
        public GameObject() : this("New Game Object")
        {
        }

        /// <summary>Makes an empty scene object with the given name.</summary>
        public GameObject(string name) : this(name, false, false)
        {
        }

        /// <summary>Makes an object with a Transform (or a RectTransform), in the scene or as an asset.</summary>
        internal GameObject(string name, bool rectTransform, bool asset)
        {
            this.name = name;
            IsAsset = asset;
            Transform t = rectTransform ? new RectTransform() : new Transform();
            t.Owner = this;
            Components.Add(t);
            Engine.Register(this);
        }

        /// <summary>The object's Transform (a RectTransform for UI objects).</summary>
        public Transform transform
        {
            get { return (Transform)Components[0]; }
        }

        /// <summary>The object itself, as for a component.</summary>
        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>The tag, "Untagged" unless set.</summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>The object's own active flag.</summary>
        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        /// <summary>Old name of activeSelf.</summary>
        public bool active
        {
            get { return _activeSelf; }
        }

        /// <summary>True when the object and all its parents are active.</summary>
        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return _activeSelf && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>Sets the active flag without any lifecycle work; used when cloning.</summary>
        internal void SetActiveQuiet(bool value)
        {
            _activeSelf = value;
        }

        /// <summary>Switches the object on or off; its behaviours get OnEnable or OnDisable.</summary>
        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            _activeSelf = value;
            Engine.RefreshTree(this);
        }

        /// <summary>Adds a component of type T (after the ones its RequireComponent attributes ask for).</summary>
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Adds a component of the given type; on an active scene object it gets Awake and OnEnable.</summary>
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(transform is RectTransform))
                {
                    transform.BecomeRect();
                }
                return transform;
            }
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                {
                    if (required != null && GetComponent(required) == null)
                    {
                        AddComponent(required);
                    }
                }
            }
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.Owner = this;
            Components.Add(component);
            Placeholders.Fill(component);
            Engine.Added(component);
            return component;
        }

        /// <summary>The first component of type T (a class or an interface), or null.</summary>
        public T GetComponent<T>()
        {
            foreach (Component c in Components)
            {
                if (c is T && !c.IsDestroyed)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        /// <summary>The first component of the given type, or null.</summary>
        public Component GetComponent(Type type)
        {
            foreach (Component c in Components)
            {
                if (type.IsInstanceOfType(c) && !c.IsDestroyed)
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>All components of type T on this object.</summary>
        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            Collect(found, false, true);
            return found.ToArray();
        }

        /// <summary>The first component of type T on this object or its active children, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(found, false, false);
            return found.Count > 0 ? found[0] : default(T);
        }

        /// <summary>All components of type T on this object and its active children, depth first.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        /// <summary>All components of type T on this object and its children; inactive ones only when asked.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive, false);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive, bool selfOnly)
        {
            if (!includeInactive && !selfOnly && !activeInHierarchy)
            {
                return;
            }
            foreach (Component c in Components)
            {
                if (c is T && !c.IsDestroyed)
                {
                    found.Add((T)(object)c);
                }
            }
            if (!selfOnly)
            {
                foreach (Transform child in transform.Children)
                {
                    child.gameObject.Collect(found, includeInactive, false);
                }
            }
        }

        /// <summary>The first active scene object with the tag, or null.</summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>All active scene objects with the tag.</summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.Objects)
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }
    }
}
