// Stand-in for UnityEngine's AudioSource and AudioClip: silent, but a source "plays" for its clip's length on the frame clock.
namespace UnityEngine
{
    /// <summary>
    /// A sound asset; only its length matters here.
    /// </summary>
    public class AudioClip : Object
    {
        /// <summary>Length in seconds (1 unless set).</summary>
        public float length { get; set; } = 1f;
    }

    /// <summary>
    /// Plays a clip silently: isPlaying is true from Play until Stop, or until a non-looping clip's length has passed
    /// on the real-time frame clock.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private bool _playing;
        private bool _paused;
        private float _endTime;
        private float _remaining;

        /// <summary>The clip to play.</summary>
        public AudioClip clip { get; set; }

        /// <summary>Whether the clip repeats.</summary>
        public bool loop { get; set; }

        /// <summary>Volume, 0..1.</summary>
        public float volume { get; set; } = 1f;

        /// <summary>Whether the source would start playing on its own.</summary>
        public bool playOnAwake { get; set; } = true;

        /// <summary>True while a clip is playing (not paused, not finished).</summary>
        public bool isPlaying
        {
            get { return _playing && !_paused && (loop || Time.unscaledTime < _endTime); }
        }

        /// <summary>Starts the clip after a delay in seconds.</summary>
        public void PlayDelayed(float delay)
        {
            _playing = clip != null;
            _paused = false;
            _endTime = Time.unscaledTime + delay + (clip == null ? 0f : clip.length);
        }

        /// <summary>Stops the clip.</summary>
        public void Stop()
        {
            _playing = false;
            _paused = false;
        }

        /// <summary>Pauses the clip; UnPause goes on from the same point.</summary>
        public void Pause()
        {
            if (_playing && !_paused)
            {
                _paused = true;
                _remaining = _endTime - Time.unscaledTime;
            }
        }

        /// <summary>Goes on after Pause.</summary>
        public void UnPause()
        {
            if (_paused)
            {
                _paused = false;
                _endTime = Time.unscaledTime + _remaining;
            }
        }
    }

    /// <summary>
    /// Random values for visual effects.
    /// </summary>
    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        /// <summary>A random point inside the sphere of radius 1.</summary>
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Next(), Next(), Next());
                    if (p.sqrMagnitude <= 1f)
                    {
                        return p;
                    }
                }
            }
        }

        private static float Next()
        {
            return (float)(_random.NextDouble() * 2.0 - 1.0);
        }
    }
}
