// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: parts of a GameObject, plus the lifecycle flags the frame loop uses.

namespace UnityEngine
{
    /// <summary>
    /// A part of a GameObject. It reaches its object, its transform and its sibling components.
    /// </summary>
    public class Component : Object
    {
        /// <summary>The GameObject that carries this component.</summary>
        internal GameObject Owner;

        /// <summary>Lifecycle state kept by the frame loop: Awake sent, Start sent, OnEnable sent (and no OnDisable since).</summary>
        internal bool Awoken, Started, EnabledSent;

        /// <summary>The GameObject that carries this component.</summary>
        public GameObject gameObject
        {
            get { return Owner; }
        }

        /// <summary>The Transform of this component's GameObject.</summary>
        public Transform transform
        {
            get { return Owner.transform; }
        }

        /// <summary>The GameObject's name.</summary>
        public override string name
        {
            get { return Owner.name; }
            set { Owner.name = value; }
        }

        /// <summary>The GameObject's tag.</summary>
        public string tag
        {
            get { return Owner.tag; }
            set { Owner.tag = value; }
        }

        /// <summary>The first component of type T on the same GameObject, or null.</summary>
        public T GetComponent<T>()
        {
            return Owner.GetComponent<T>();
        }

        /// <summary>The first component of type T on the GameObject or its active children.</summary>
        public T GetComponentInChildren<T>()
        {
            return Owner.GetComponentInChildren<T>();
        }

        /// <summary>All components of type T on the GameObject and its active children.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            return Owner.GetComponentsInChildren<T>(false);
        }

        /// <summary>All components of type T on the GameObject and its children; inactive ones only when asked.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Owner.GetComponentsInChildren<T>(includeInactive);
        }
    }

    /// <summary>
    /// A component that can be switched on and off on its own.
    /// </summary>
    public class Behaviour : Component
    {
        private bool _enabled = true;

        /// <summary>Whether the behaviour runs; a MonoBehaviour gets OnEnable or OnDisable when this changes.</summary>
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    Engine.Refresh(this);
                }
            }
        }

        /// <summary>True when enabled and its GameObject is active in the hierarchy.</summary>
        public bool isActiveAndEnabled
        {
            get { return _enabled && Owner.activeInHierarchy; }
        }
    }

    /// <summary>
    /// Base of game scripts. The frame loop sends it the Unity messages it declares (Awake, OnEnable, Start,
    /// Update, LateUpdate, OnDisable, OnDestroy, OnApplicationFocus).
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
    }
}
