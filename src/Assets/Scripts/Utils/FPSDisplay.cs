/*
 * Draws a frame-time and frame-rate readout in the top-left corner with IMGUI, smoothed across
 * frames.
 */
using UnityEngine;

namespace Assets.Scripts.Utils
{
    public class FPSDisplay : MonoBehaviour
    {
        private float deltaTime;

        public bool Active
        {
            get { return gameObject.active; }
            set { gameObject.SetActive(value);}
        }

        private void Update()
        {
            // Moves 10% of the way toward each new frame time; for example, steady 0.02 s frames
            // settle at 20.0 ms and 50 fps.
            deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        }

        private void OnGUI()
        {
            int w = Screen.width, h = Screen.height;

            GUIStyle style = new GUIStyle();

            // Height and font size are 2% of screen height using integer division, for example 21
            // px at 1080.
            Rect rect = new Rect(0, 0, w, h * 2 / 100);
            style.alignment = TextAnchor.UpperLeft;
            style.fontSize = h * 2 / 100;
            style.normal.textColor = new Color(1f,1f,1f);
            float msec = deltaTime * 1000.0f;
            float fps = 1.0f / deltaTime;
            string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
            GUI.Label(rect, text, style);
        }
    }
}
