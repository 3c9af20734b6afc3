// Stand-in for UnityEngine's Animator, AnimationCurve, Gradient and ParticleSystem: plain holders of their values.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Animation state machine; here it remembers its parameters and the last state played.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
        private string _state = "";

        /// <summary>Switches to the named state.</summary>
        public void Play(string stateName)
        {
            _state = stateName;
        }

        /// <summary>Sets a bool parameter.</summary>
        public void SetBool(string name, bool value)
        {
            _parameters[name] = value;
        }

        /// <summary>Sets an integer parameter.</summary>
        public void SetInteger(string name, int value)
        {
            _parameters[name] = value;
        }

        /// <summary>Sets a float parameter.</summary>
        public void SetFloat(string name, float value)
        {
            _parameters[name] = value;
        }

        /// <summary>A float parameter (0 when never set).</summary>
        public float GetFloat(string name)
        {
            object value;
            return _parameters.TryGetValue(name, out value) && value is float ? (float)value : 0f;
        }

        /// <summary>The current state of the layer: the last state played, one second long at normal speed.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(_state);
        }
    }

    /// <summary>
    /// Facts about an animator state.
    /// </summary>
    public struct AnimatorStateInfo
    {
        private readonly string _name;

        internal AnimatorStateInfo(string name)
        {
            _name = name;
        }

        /// <summary>True when this is the named state.</summary>
        public bool IsName(string name)
        {
            return _name == name;
        }

        /// <summary>Length of the state in seconds.</summary>
        public float length
        {
            get { return 1f; }
        }

        /// <summary>Speed multiplier of the state.</summary>
        public float speedMultiplier
        {
            get { return 1f; }
        }

        /// <summary>Speed of the state.</summary>
        public float speed
        {
            get { return 1f; }
        }
    }

    /// <summary>
    /// A key of an animation curve: a value at a time.
    /// </summary>
    public struct Keyframe
    {
        /// <summary>Time and value of the key.</summary>
        public float time, value;

        /// <summary>Makes a key.</summary>
        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    /// <summary>
    /// A curve through keys, read with Evaluate (straight lines between keys).
    /// </summary>
    public class AnimationCurve
    {
        private readonly Keyframe[] _keys;

        /// <summary>An empty curve (it evaluates to 0).</summary>
        public AnimationCurve() : this(new Keyframe[0])
        {
        }

        /// <summary>A curve through the keys, given in time order.</summary>
        public AnimationCurve(params Keyframe[] keys)
        {
            _keys = keys ?? new Keyframe[0];
        }

        /// <summary>The value at the time: linear between keys, the end values outside them, 0 with no keys.</summary>
        public float Evaluate(float time)
        {
            if (_keys.Length == 0)
            {
                return 0f;
            }
            if (time <= _keys[0].time)
            {
                return _keys[0].value;
            }
            for (int i = 1; i < _keys.Length; i++)
            {
                if (time <= _keys[i].time)
                {
                    Keyframe a = _keys[i - 1];
                    Keyframe b = _keys[i];
                    return b.time == a.time ? b.value : a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            }
            return _keys[_keys.Length - 1].value;
        }
    }

    /// <summary>
    /// A colour gradient (held only).
    /// </summary>
    public class Gradient
    {
    }

    /// <summary>
    /// A particle effect; it only remembers whether it is playing.
    /// </summary>
    public class ParticleSystem : Component
    {
        private readonly ShapeModule _shape = new ShapeModule();

        /// <summary>True between Play and Stop.</summary>
        public bool isPlaying { get; private set; }

        /// <summary>The emitter shape.</summary>
        public ShapeModule shape
        {
            get { return _shape; }
        }

        /// <summary>Starts emitting.</summary>
        public void Play()
        {
            isPlaying = true;
        }

        /// <summary>Stops emitting.</summary>
        public void Stop()
        {
            isPlaying = false;
        }

        /// <summary>Removes the particles alive now.</summary>
        public void Clear()
        {
        }

        /// <summary>
        /// The shape particles are emitted from.
        /// </summary>
        public sealed class ShapeModule
        {
            /// <summary>Size of the emitting box.</summary>
            public Vector3 box { get; set; }
        }
    }
}
