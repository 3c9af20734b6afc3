// Stand-in only, not a Unity API: the frame loop and scene registry that Unity's player would run.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the scene as Unity's player does: Awake/OnEnable when behaviours appear, Start before their first Update,
    /// Update then LateUpdate each frame, and Destroy at the end of the frame. The host and the tests drive it.
    /// </summary>
    public static class Engine
    {
        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private static readonly List<Object> _destroyQueue = new List<Object>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> _messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        private static readonly Type[] _focusArgs = { typeof(bool) };

        /// <summary>The live scene GameObjects (not prefab assets), in creation order.</summary>
        public static IEnumerable<GameObject> Objects
        {
            get { return _objects.Where(o => !o.IsDestroyed).ToList(); }
        }

        /// <summary>
        /// Runs one frame: advances Time by deltaTime seconds, sends Start to behaviours that have not had it,
        /// then Update and LateUpdate to every active and enabled behaviour, then carries out the frame's Destroy calls.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            Time.Advance(deltaTime);
            MonoBehaviour[] snapshot = _behaviours.ToArray();
            foreach (MonoBehaviour b in snapshot)
            {
                if (b.EnabledSent && !b.Started && !b.IsDestroyed)
                {
                    b.Started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in snapshot)
            {
                if (b.Started && b.EnabledSent && !b.IsDestroyed)
                {
                    Send(b, "Update");
                }
            }
            foreach (MonoBehaviour b in snapshot)
            {
                if (b.Started && b.EnabledSent && !b.IsDestroyed)
                {
                    Send(b, "LateUpdate");
                }
            }
            FlushDestroyed();
        }

        /// <summary>Sends OnApplicationFocus(hasFocus) to every active and enabled behaviour.</summary>
        public static void SendApplicationFocus(bool hasFocus)
        {
            foreach (MonoBehaviour b in _behaviours.ToArray())
            {
                if (b.EnabledSent && !b.IsDestroyed)
                {
                    Send(b, "OnApplicationFocus", hasFocus);
                }
            }
        }

        /// <summary>
        /// Destroys every scene object (OnDisable and OnDestroy are sent) and clears all state: the Resources table,
        /// Time, Screen size and platform, so a test starts clean. Application.persistentDataPath is kept.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in _objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    _destroyQueue.Add(go);
                }
            }
            FlushDestroyed();
            _objects.Clear();
            _behaviours.Clear();
            _destroyQueue.Clear();
            Resources.Clear();
            Time.Clear();
            Screen.width = Screen.DefaultWidth;
            Screen.height = Screen.DefaultHeight;
            Application.platform = RuntimePlatform.LinuxPlayer;
        }

        /// <summary>Adds a new GameObject to the scene list (assets are not listed).</summary>
        internal static void Register(GameObject go)
        {
            if (!go.IsAsset)
            {
                _objects.Add(go);
            }
        }

        /// <summary>Starts the lifecycle of a component just added to a GameObject.</summary>
        internal static void Added(Component component)
        {
            MonoBehaviour b = component as MonoBehaviour;
            if (b != null && !component.Owner.IsAsset)
            {
                _behaviours.Add(b);
                Refresh(b);
            }
        }

        /// <summary>Turns a scene object and its children into asset objects (they were put under a prefab).</summary>
        internal static void MakeAsset(GameObject go)
        {
            go.IsAsset = true;
            _objects.Remove(go);
            foreach (Component c in go.Components)
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null)
                {
                    _behaviours.Remove(b);
                }
            }
            foreach (Transform child in go.transform.Children)
            {
                MakeAsset(child.gameObject);
            }
        }

        /// <summary>Brings a behaviour's Awake/OnEnable/OnDisable in line with its active and enabled state.</summary>
        internal static void Refresh(Component component)
        {
            MonoBehaviour b = component as MonoBehaviour;
            if (b == null || b.Owner.IsAsset || b.IsDestroyed)
            {
                return;
            }
            if (!b.Awoken && b.Owner.activeInHierarchy)
            {
                b.Awoken = true;
                Send(b, "Awake");
            }
            bool shouldRun = b.Awoken && b.enabled && b.Owner.activeInHierarchy && !b.IsDestroyed;
            if (shouldRun && !b.EnabledSent)
            {
                b.EnabledSent = true;
                Send(b, "OnEnable");
            }
            else if (!shouldRun && b.EnabledSent)
            {
                b.EnabledSent = false;
                Send(b, "OnDisable");
            }
        }

        /// <summary>Refreshes every behaviour of the object and its children after an activity change.</summary>
        internal static void RefreshTree(GameObject go)
        {
            if (go.IsAsset)
            {
                return;
            }
            foreach (Component c in go.Components.ToArray())
            {
                Refresh(c);
            }
            foreach (Transform child in go.transform.Children.ToArray())
            {
                RefreshTree(child.gameObject);
            }
        }

        /// <summary>Remembers an object to destroy at the end of the frame.</summary>
        internal static void QueueDestroy(Object obj)
        {
            _destroyQueue.Add(obj);
        }

        /// <summary>Carries out the queued Destroy calls (and any that their OnDestroy makes).</summary>
        private static void FlushDestroyed()
        {
            while (_destroyQueue.Count > 0)
            {
                Object[] queue = _destroyQueue.ToArray();
                _destroyQueue.Clear();
                foreach (Object obj in queue)
                {
                    if (obj.IsDestroyed)
                    {
                        continue;
                    }
                    GameObject go = obj as GameObject;
                    Component component = obj as Component;
                    if (go != null)
                    {
                        go.transform.SetParentQuiet(null);
                        DestroyTree(go);
                    }
                    else if (component is Transform)
                    {
                        Debug.LogError("Destroying the Transform of a GameObject is not allowed.");
                    }
                    else if (component != null)
                    {
                        DestroyComponent(component);
                        component.Owner.Components.Remove(component);
                    }
                    else
                    {
                        obj.IsDestroyed = true;
                    }
                }
            }
            _objects.RemoveAll(o => o.IsDestroyed);
            _behaviours.RemoveAll(b => b.IsDestroyed);
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.Children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            foreach (Component c in go.Components.ToArray())
            {
                DestroyComponent(c);
            }
            go.IsDestroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && !b.Owner.IsAsset)
            {
                if (b.EnabledSent)
                {
                    b.EnabledSent = false;
                    Send(b, "OnDisable");
                }
                if (b.Awoken)
                {
                    Send(b, "OnDestroy");
                }
            }
            c.IsDestroyed = true;
        }

        /// <summary>Calls the named message on the behaviour if its class declares it; exceptions are logged.</summary>
        private static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo method = FindMessage(b.GetType(), message, args.Length == 0 ? Type.EmptyTypes : _focusArgs);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(b, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        private static MethodInfo FindMessage(Type type, string message, Type[] parameters)
        {
            Dictionary<string, MethodInfo> methods;
            if (!_messages.TryGetValue(type, out methods))
            {
                methods = new Dictionary<string, MethodInfo>();
                _messages[type] = methods;
            }
            MethodInfo method;
            if (!methods.TryGetValue(message, out method))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, flags, null, parameters, null);
                }
                methods[message] = method;
            }
            return method;
        }
    }
}
