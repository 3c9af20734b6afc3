/*
 * Unity view for one side's dome. In Start it warns about missing inspector references and
 * registers a Dome entity holding this view in the game context. It also caches the health
 * particles and the camera position, and hides the halo. Other code then drives it through the
 * public methods: particle toggling by health state, a timed shake advanced by
 * UpdateDomeAnimation, a DOTween crown flight on defeat and a camera shake. Those calls depend on
 * the caches and initial positions that Start fills.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Assets.Scripts.Utils.Log;
using Random = UnityEngine.Random;

namespace Game.Dome
{
    public class DomeView : MonoBehaviour, IDomeView
    {
        /// <summary>
        /// Copied onto the Dome entity's isEnemy in Start, so it has to be set in the inspector
        /// beforehand.
        /// </summary>
        public bool IsEnemy;

        public Transform CrownTransform;
        public Transform CrownRotatorTransform;
        public Renderer CrownRenderer;
        public Transform DomeRootTransform;
        public Transform CrownFinalAnimTransform;
        public ParticleSystem DomeFullHealthParticle;
        public ParticleSystem[] DomeHalfHealthParticle;
        public Material CrownAnimationMaterial;
        public Transform MissileSpawnPoint;
        public GameObject HaloEffect;
        public Transform LifeUITransform;

        /// <summary>
        /// Shake offsets are in world units; the duration is in the same units as the deltaTime
        /// passed to UpdateDomeAnimation.
        /// </summary>
        public float DomeShakeDelta = 0.05f;
        public float DomeShakeDuration = 1;
        public float CameraShakeDelta = 0.4f;

        /// <summary>
        /// Remaining shake time; zero or less means the dome is at rest.
        /// </summary>
        private float _domeShakeTimer;
        private GameObject[] _particlesGOs;
        private Vector3 _domeInitialPos;
        private Vector3 _cameraInitialPos;
        private Transform _cameraTransform;

        /// <summary>
        /// The reference check only warns, so a missing DomeRootTransform, HaloEffect, particle or
        /// main camera still throws in the steps that follow.
        /// </summary>
        public void Start()
        {
            CheckAndInformMissingReferences();
            SetDomeEntity();
            SetDomeParticles();
            GetCameraTransform();
            _domeInitialPos = DomeRootTransform.position;
            _domeShakeTimer = 0;
            HaloEffect.SetActive(false);
        }

        /// <summary>
        /// Each Start creates a new Dome entity that holds this view, so systems can call back into
        /// it.
        /// </summary>
        private void SetDomeEntity()
        {
            Injection.Components.IApplicationComponent applicationComponent = ApplicationContext.Get().GetApplicationComponent();

            GameContext gameContext = applicationComponent.GetContexts().game;
            GameEntity entity = gameContext.CreateEntity();
            entity.isDome = true;
            entity.isEnemy = IsEnemy;
            entity.AddDomeView(this);
        }

        /// <summary>
        /// The order is full-health particle, then both half-health particles, and SetHealthState
        /// indexes by it; fewer than two half-health entries throw here.
        /// </summary>
        private void SetDomeParticles()
        {
            _particlesGOs = new GameObject[3];
            _particlesGOs[0] = DomeFullHealthParticle.gameObject;
            _particlesGOs[1] = DomeHalfHealthParticle[0].gameObject;
            _particlesGOs[2] = DomeHalfHealthParticle[1].gameObject;
        }

        /// <summary>
        /// Camera.main must exist at Start; its position then is where the camera shake returns.
        /// </summary>
        private void GetCameraTransform()
        {
            _cameraTransform = Camera.main.transform;
            _cameraInitialPos = _cameraTransform.position;
        }

        /// <summary>
        /// Only logs warnings and never stops Start; CrownRotatorTransform is not checked.
        /// </summary>
        public void CheckAndInformMissingReferences()
        {
            if (!CrownTransform)
            {
                DLog.Warning("DomeView: Missing CrownTransform reference. This is the moving crown parent transform for crown victory trayectory movement");
            }

            if (!CrownRenderer)
            {
                DLog.Warning("DomeView: Missing CrownRenderer. This is the main renderer for crown object");
            }

            if (!DomeRootTransform)
            {
                DLog.Warning("DomeView: Missing DomeRootTransform. This is root parent object for the dome hierarchy");
            }

            if (!CrownFinalAnimTransform)
            {
                DLog.Warning("DomeView: Missing CrownFinalAnimTransform. This is the object for the final position and rotation in crown victory animation");
            }

            if (!DomeFullHealthParticle)
            {
                DLog.Warning("DomeView: Missing DomeFullHealthParticle. This s the particle for full health dome animation");
            }

            if (DomeHalfHealthParticle.Length != 2)
            {
                DLog.Warning("DomeView: Missing some of DomeHalfHealthParticles, it has to be two of them. Its the half health particles effects.");
            }

            if (!CrownAnimationMaterial)
            {
                DLog.Warning("DomeView: Missing CrownAnimationMaterial. This is the material to render the crown in front of the game units");
            }

            if (!MissileSpawnPoint)
            {
                DLog.Warning("DomeView: Missing MissileSpawnPoint. This is the game object spawn point for gameplay missiles");
            }

            if (!HaloEffect)
            {
                DLog.Warning("DomeView: Missing HaloEffect. This is the hallo effect when the dome explodes.");
            }

            if (!LifeUITransform)
            {
                DLog.Warning("DomeView: Missing LifeUITransform. This is the life bar follow point");
            }
        }

        public Vector3 GetMissilePathOrigin()
        {
            // Falls back to the dome's own position when no spawn point is assigned.
            return MissileSpawnPoint != null ? MissileSpawnPoint.position : transform.position;
        }

        /// <summary>
        /// Hides every active particle whose index is below state and never shows one again; e.g.
        /// state 1 hides the full-health particle, 3 hides all three, and 0 or less hides none.
        /// </summary>
        public void SetHealthState(int state)
        {
            int size = _particlesGOs.Length;
            for (int i = 0; i < size; i++)
            {
                if (_particlesGOs[i].activeSelf && i < state)
                {
                    _particlesGOs[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Jitters only x and z around the initial position; on the frame the timer runs out the
        /// dome returns to its initial position, and later calls return immediately.
        /// </summary>
        public void UpdateDomeAnimation(float deltaTime)
        {
            if (_domeShakeTimer <= 0)
                return;

            _domeShakeTimer -= deltaTime;

            var pos = _domeInitialPos;

            if (_domeShakeTimer > 0)
            {
                // insideUnitSphere stays within radius 1, so each offset stays within
                // DomeShakeDelta.
                var target = Random.insideUnitSphere * DomeShakeDelta;
                pos.x += target.x;
                pos.z += target.z;
            }

            DomeRootTransform.position = pos;
        }

        /// <summary>
        /// Restarts the full duration, even while a shake is running.
        /// </summary>
        public void ShakeDome()
        {
            _domeShakeTimer = DomeShakeDuration;
        }

        /// <summary>
        /// The crown rises 2 units over 1 second, then flies to the final transform's position,
        /// scale and rotation over 2 seconds. During that flight the rotator spins one full turn
        /// after 0.7 seconds and bobs up and down without end.
        /// </summary>
        public void ExecuteCrownDefeatAnimation()
        {
            HaloEffect.SetActive(true);

            // The angles are captured before any tween runs, so the spin ends exactly one turn
            // from the starting rotation.
            Vector3 rotEulers = CrownRotatorTransform.localRotation.eulerAngles;
            Vector3 lookAtEulers = CrownFinalAnimTransform.eulerAngles;

            Sequence sequence = DOTween.Sequence();
            sequence.Append(CrownTransform.DOMove(CrownTransform.position+new Vector3(0,2,0), 1.0f))
            .OnComplete(() =>
            {
                // A started sequence takes no more tweens, so the flight gets its own sequence
                // once the first move has finished.
                Sequence flightSequence = DOTween.Sequence();
                flightSequence.Append(CrownTransform.DOMove(CrownFinalAnimTransform.position, 2.0f))
                    .Insert(0, CrownTransform.DOScale(CrownFinalAnimTransform.localScale, 2.0f))
                    .Insert(0, CrownTransform.DORotate(lookAtEulers, 2.0f).SetEase(Ease.Linear))
                    .Insert(0, CrownRotatorTransform.DOLocalRotate(new Vector3(rotEulers.x, rotEulers.y + 360, rotEulers.z),
                        1.0f, RotateMode.FastBeyond360).SetEase(Ease.InOutQuad).SetDelay(0.7f))
                    .Insert(0, CrownRotatorTransform.transform.DOLocalMoveY(CrownRotatorTransform.transform.localPosition.y + CrownRotatorTransform.transform.up.y * 0.3f, 1.5f).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo));
            });

            // The material is swapped at once, before the rise plays over the following frames.
            CrownRenderer.material = CrownAnimationMaterial;
        }

        /// <summary>
        /// The random offset is chosen once when the tween is built; the camera moves to it for 0.1
        /// seconds, this repeats 10 times, and then the cached position is restored.
        /// </summary>
        public void ExecuteCameraShakeAnimation()
        {
            Sequence cameraTween = DOTween.Sequence();

            cameraTween.Append(_cameraTransform.DOMove(
                    _cameraInitialPos + Random.insideUnitSphere * CameraShakeDelta, 0.1f))
                .SetLoops(10)
                .OnComplete(() => { _cameraTransform.position = _cameraInitialPos; });
        }
        
        public Transform GetLifeBarTransform()
        {
            return LifeUITransform;
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }
    }
}
