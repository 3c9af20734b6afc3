// Stand-in for DOTween's hidden update component: a MonoBehaviour that advances the live tweens each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Lives on a GameObject made on first use (and again after the engine is reset). Each Update
    /// moves every free-standing tween made before this frame on by Time.deltaTime (or
    /// Time.unscaledDeltaTime after SetUpdate(true)); a tween whose callback throws is killed and
    /// the error logged.
    /// </summary>
    internal sealed class TweenDriver : MonoBehaviour
    {
        private static TweenDriver _instance;
        private readonly List<Tween> _tweens = new List<Tween>();

        private static TweenDriver Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject("DOTween").AddComponent<TweenDriver>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Starts running a new tween from the next frame on.
        /// </summary>
        public static void Add(Tween tween)
        {
            tween.StartFrame = Time.frameCount;
            Instance._tweens.Add(tween);
        }

        /// <summary>
        /// Completes at once every live free-standing tween of the target; returns how many.
        /// </summary>
        public static int Complete(UnityEngine.Object target)
        {
            var count = 0;
            foreach (var tween in Instance._tweens.ToArray())
            {
                if (!tween.Dead && tween.Parent == null && ReferenceEquals(tween.Target, target))
                {
                    tween.Complete();
                    count++;
                }
            }
            return count;
        }

        private void Update()
        {
            foreach (var tween in _tweens.ToArray())
            {
                if (tween.Dead || tween.Parent != null || tween.Paused || tween.StartFrame == Time.frameCount)
                {
                    continue;
                }
                try
                {
                    tween.GoTo(tween.Elapsed + (tween.Unscaled ? Time.unscaledDeltaTime : Time.deltaTime));
                }
                catch (Exception e)
                {
                    tween.Dead = true;
                    Debug.LogException(e);
                }
            }
            _tweens.RemoveAll(tween => tween.Dead || tween.Parent != null);
        }
    }
}
