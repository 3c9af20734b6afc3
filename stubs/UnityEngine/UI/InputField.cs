// Stand-in for UnityEngine.UI's InputField: holds the text the player typed.

namespace UnityEngine.UI
{
    /// <summary>
    /// A text entry box; the host types into it by setting text.
    /// </summary>
    public class InputField : Selectable
    {
        /// <summary>
        /// The typed text, empty unless set.
        /// </summary>
        public string text { get; set; } = "";
    }
}
