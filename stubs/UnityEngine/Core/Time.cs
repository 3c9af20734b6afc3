// Stand-in for UnityEngine.Time: the frame clock, advanced by Engine.RunFrame.
namespace UnityEngine
{
    /// <summary>
    /// The frame clock. Each Engine.RunFrame advances it by the frame's length; deltaTime is that length times timeScale.
    /// </summary>
    public static class Time
    {
        private static float _timeScale = 1f;

        /// <summary>Seconds of game time since the last frame (unscaledDeltaTime times timeScale).</summary>
        public static float deltaTime { get; private set; }

        /// <summary>Real seconds since the last frame.</summary>
        public static float unscaledDeltaTime { get; private set; }

        /// <summary>Game time since the start, in seconds.</summary>
        public static float time { get; private set; }

        /// <summary>Real time since the start, in seconds.</summary>
        public static float unscaledTime { get; private set; }

        /// <summary>Number of frames run.</summary>
        public static int frameCount { get; private set; }

        /// <summary>How fast game time runs compared to real time; 1 is normal, 0 pauses.</summary>
        public static float timeScale
        {
            get { return _timeScale; }
            set { _timeScale = value < 0f ? 0f : value; }
        }

        /// <summary>Moves the clock on by one frame.</summary>
        internal static void Advance(float unscaled)
        {
            frameCount++;
            unscaledDeltaTime = unscaled;
            deltaTime = unscaled * _timeScale;
            unscaledTime += unscaled;
            time += deltaTime;
        }

        /// <summary>Puts the clock back to its start.</summary>
        internal static void Clear()
        {
            _timeScale = 1f;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            time = 0f;
            unscaledTime = 0f;
            frameCount = 0;
        }
    }
}
