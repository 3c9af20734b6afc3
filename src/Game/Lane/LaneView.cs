/*
 * Registers a lane with the game simulation and draws its selection effects. On Start it adds a
 * box collider widened by WidthMargin on each side and fits the particle shape to the lane. It
 * also creates the lane entity and one building at each end of the battlefield, and sets the two
 * spawn ends at plus and minus half the length. The ILaneView methods then map fractions of the
 * lane to local coordinates and toggle the effects, so they rely on Start having run. Gizmos show
 * the lane bounds and the collider in the editor.
 */
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Extensions;
using Injection.Components;
using DeterministicSimulation;

namespace Game.Lane {
    public class LaneView : MonoBehaviour, ILaneView {
        public int Number;
        public float WidthMargin;
        public GameObject SelectedLane;
        public Renderer _selectedEffect;
        public ParticleSystem SelectedParticleEffect;
        public GameObject RadialSelectedEffect;

        private float _friendlySpawnX;
        private float _enemySpawnX;
        private BoxCollider _boxCollider;

        private const float YOffset = 0.8f;
        private const float XOffset = 0.5f;

        public float Width = 1.0f;
        public float Length = 10.0f;
        public float Height = 1.0f;
        

        private void Start() {
            _selectedEffect = SelectedLane.GetComponent<Renderer>();

            IApplicationComponent applicationComponent = ApplicationContext.Get().GetApplicationComponent();
            Contexts contexts = applicationComponent.GetContexts();

            //Set up collider
            _boxCollider = gameObject.AddComponent<BoxCollider>();
            // For example, Width 1 and WidthMargin 0.25 give a collider 1.5 wide. Centered at the
            // origin, it spans from -Length/2 to Length/2 along z.
            _boxCollider.size = new Vector3(Width + 2 * WidthMargin, Height, Length);
            _boxCollider.center = Vector3.zero;

            if (SelectedParticleEffect != null) {
                ParticleSystem.ShapeModule shape = SelectedParticleEffect.shape;
                // The particle box covers the lane's width and length with zero depth.
                shape.box = new Vector3(Width, Length, 0);
            }

            contexts.game.CreateLane(Number, gameObject, this);

            //Instantiate buildings
            fint battlefieldLength = applicationComponent.GetSettingRepository().GetMatchSettings().BattlefieldLength;
            // The two buildings share this lane number and differ only in position, zero or
            // BattlefieldLength, and in the flag.
            contexts.game.CreateBuilding(fint.zero, false, Number);
            contexts.game.CreateBuilding(battlefieldLength, true, Number);

            //Set player and enemy spawn points
            _friendlySpawnX = -Length / 2;
            _enemySpawnX = Length / 2;
        }

        private void OnDrawGizmos() {
            // The gizmo matrix follows the lane's position, rotation and scale, so the cubes are
            // drawn in the same local space as the collider.
            Matrix4x4 rotationMatrix = Matrix4x4.TRS(transform.position, transform.rotation, transform.lossyScale);
            Gizmos.matrix = rotationMatrix;

            DrawLaneBoundsGizmos();
            DrawColliderGizmos();
        }

        private void DrawLaneBoundsGizmos() {
            Gizmos.color = Color.blue;
            // The cube is raised by Height/2 so its base sits at local y 0, whereas the collider
            // is centered on the origin.
            Gizmos.DrawWireCube(new Vector3(0, Height / 2, 0), new Vector3(Width, Height, Length));
        }

        private void DrawColliderGizmos() {
            if (WidthMargin > 0) {
                Gizmos.color = Color.green;
                Gizmos.DrawWireCube(new Vector3(0, Height / 2, 0), new Vector3(Width + 2 * WidthMargin, Height, Length));
            }
        }

        /// <summary>
        /// Maps 0..1 from the friendly end to the enemy end. For Length 10, 0.25 gives -2.5.
        /// Mathf.Lerp clamps, so values outside 0..1 stay at the ends.
        /// </summary>
        public float GetPositionForPercentage(float percentage) {
            return Mathf.Lerp(_friendlySpawnX, _enemySpawnX, percentage);
        }

        public float GetOffsetForPercentage(float percentage) {
            // Maps 0..1 across the width, centered on 0, without clamping. For Width 1, 0.75 gives
            // 0.25.
            return Width * (percentage - 0.5f);
        }

        public int GetNumber() {
            return Number;
        }

        public fint GetLength() {
            // Converts the inspector float length to the simulation's fint type.
            return fint.CreateFromFloat_Warning(Length);
        }

        public void SetSelected(bool selected) {
            SetEffectSelected(selected);
            SetParticleEffectSelected(selected);
        }

        public void DrawRadialSelectionEffect(float radius, float positionPercentage) {
            RadialSelectedEffect.SetActive(true);
            Transform radial = RadialSelectedEffect.transform;
            radial.localPosition = new Vector3(XOffset, YOffset, GetPositionForPercentage(positionPercentage));
            // Both arguments are fractions of the lane length. A radius of 0.2 on Length 10 scales
            // the effect uniformly to 2, and a position of 0.5 puts it at z 0.
            var size = radius * Length;
            radial.localScale = new Vector3(size, size, size);
        }

        public void HideRadialSelectionEffect() {
            RadialSelectedEffect.SetActive(false);
        }

        private void SetEffectSelected(bool selected) {
            if (_selectedEffect == null) {
                return;
            }
            // Switches the shader's _enabled int. Reading .material gives this renderer its own
            // material instance.
            _selectedEffect.material.SetInt("_enabled", selected? 1 : 0);
        }

        private void SetParticleEffectSelected(bool selected) {
            if (SelectedParticleEffect == null) {
                return;
            }

            if (selected) {
                SelectedParticleEffect.Play();
            } else {
                SelectedParticleEffect.Stop();
            }
        }
    }
}
