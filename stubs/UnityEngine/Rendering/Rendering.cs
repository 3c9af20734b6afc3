// Stand-in for the UnityEngine.Rendering namespace: the game imports it without using any of its types.

namespace UnityEngine.Rendering
{
    /// <summary>
    /// Holds the namespace open; nothing uses it.
    /// </summary>
    internal static class RenderingNamespace
    {
    }
}
