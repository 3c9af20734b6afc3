// Stand-in for UnityEngine.UI's Text: holds a string and its font settings; the host prints it instead of drawing it.

namespace UnityEngine.UI
{
    /// <summary>
    /// A UI label.
    /// </summary>
    public class Text : Graphic
    {
        /// <summary>
        /// The label's string, empty unless set.
        /// </summary>
        public string text { get; set; } = "";

        /// <summary>
        /// The font the label uses.
        /// </summary>
        public Font font { get; set; }

        /// <summary>
        /// The font size in points, 14 unless set.
        /// </summary>
        public int fontSize { get; set; } = 14;
    }
}
