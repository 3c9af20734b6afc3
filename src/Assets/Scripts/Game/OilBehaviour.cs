/*
 * Plays a grow-then-flatten scale animation each time the object is enabled. The scale recorded in
 * Awake is restored before every run, and the sequence is killed on disable so that a re-enable
 * starts fresh.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Game {
    public class OilBehaviour : MonoBehaviour {
        private float _defaultXScale;
        private float _defaultYScale;
        private float _defaultZScale;
        private Sequence _sequence;

        private void Awake() {
            Vector3 scale = transform.localScale;
            _defaultXScale = scale.x;
            _defaultYScale = scale.y;
            _defaultZScale = scale.z;
        }

        private void OnEnable() {
            transform.localScale = new Vector3(_defaultXScale, _defaultYScale, _defaultZScale);
            _sequence = DOTween.Sequence();
            _sequence.Append(transform.DOScaleZ(13f, .5f));
            _sequence.Append(transform.DOScaleY(0f, 4f));
            // Inserted at 1s, X grows from 1s to 5s. This overlaps Y, which shrinks from 0.5s to
            // 4.5s after the 0.5s Z tween.
            _sequence.Insert(1f, transform.DOScaleX(2.0f, 4f));
        }

        private void OnDisable() {
            _sequence.Kill();
        }
    }
}
