// Stand-in for UnityEngine.Events' UnityEvent: an ordered list of listeners called on Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// An event with no argument. Listeners run in the order they were added; one added while
    /// Invoke runs is called from the next Invoke on.
    /// </summary>
    public class UnityEvent
    {
        /// <summary>Listeners added at run time; like Unity, Instantiate should not copy them.</summary>
        [NonSerialized]
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        /// <summary>
        /// Adds a listener at the end of the list.
        /// </summary>
        public void AddListener(UnityAction call)
        {
            _listeners.Add(call);
        }

        /// <summary>
        /// Removes every listener.
        /// </summary>
        public void RemoveAllListeners()
        {
            _listeners.Clear();
        }

        /// <summary>
        /// Calls the listeners registered when the call starts, in order.
        /// </summary>
        public void Invoke()
        {
            foreach (var listener in _listeners.ToArray())
            {
                listener();
            }
        }
    }

    /// <summary>
    /// An event with one argument, with the same ordering rules as UnityEvent.
    /// </summary>
    public abstract class UnityEvent<T0>
    {
        /// <summary>Listeners added at run time; like Unity, Instantiate should not copy them.</summary>
        [NonSerialized]
        private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        /// <summary>
        /// Adds a listener at the end of the list.
        /// </summary>
        public void AddListener(UnityAction<T0> call)
        {
            _listeners.Add(call);
        }

        /// <summary>
        /// Removes every listener.
        /// </summary>
        public void RemoveAllListeners()
        {
            _listeners.Clear();
        }

        /// <summary>
        /// Calls the listeners registered when the call starts, in order, with the value.
        /// </summary>
        public void Invoke(T0 arg0)
        {
            foreach (var listener in _listeners.ToArray())
            {
                listener(arg0);
            }
        }
    }
}
