/*
 * Bobs the object up and down without end from Start until Stop is called.
 */
using UnityEngine;
using DG.Tweening;

namespace Ui.Widgets
{
    public class TutorialHand : MonoBehaviour
    {
        private Tweener _animationTweener;

        public void Start()
        {
            PlayBounceAnimation();
        }

        public void PlayBounceAnimation()
        {
            // Tweens local y to 20 over 0.5 s. A loop count of -1 repeats endlessly, with yoyo
            // reversing direction each time.
            _animationTweener = transform.DOLocalMoveY(20, 0.5f).SetLoops(-1, LoopType.Yoyo);
        }

        public void Stop()
        {
            _animationTweener.Kill();
            transform.position = Vector3.zero;
        }
    }
}
