/*
 * A straight projectile driven by a particle system. On hit it stops emitting but stays alive,
 * because IsPersistedAfterHit returns true.
 */
using Assets.Scripts.Utils.Log;
using UnityEngine;

namespace Game.Projectile.Views
{
    public class StraightParticleProjectileView : StraightProjectileView
    {
        private ParticleSystem _particleSystem;
        private void Start()
        {
            // Expects a ParticleSystem on the same GameObject. If none is found, an error is
            // logged and nothing else happens.
            _particleSystem = GetComponent<ParticleSystem>();
            if (_particleSystem == null)
            {
                DLog.Error("StraightParticleProjectileView requires a ParticleSystem!");
            }
        }

        public override bool IsPersistedAfterHit()
        {
            return true;
        }

        public override void OnHit()
        {
            _particleSystem.Stop();
        }
    }
}
