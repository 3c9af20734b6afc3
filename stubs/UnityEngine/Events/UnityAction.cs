// Stand-in for UnityEngine.Events' UnityAction delegates: plain callbacks.

namespace UnityEngine.Events
{
    /// <summary>
    /// A callback with no argument, as UI events and pop-ups take it.
    /// </summary>
    public delegate void UnityAction();

    /// <summary>
    /// A callback with one argument, as value-changed events take it.
    /// </summary>
    public delegate void UnityAction<T0>(T0 arg0);
}
