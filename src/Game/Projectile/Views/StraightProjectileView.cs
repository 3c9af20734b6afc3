/*
 * Base projectile view that flies in a straight line. Each Interpolate call turns it to face the
 * target in the horizontal plane and moves it to the linear blend of origin and target. Subclasses
 * override hit persistence, hit behaviour and interpolation, and the hit effect and sound are
 * assigned as fields.
 */
using Sound;
using UnityEngine;

namespace Game.Projectile.Views
{
    public class StraightProjectileView : MonoBehaviour, IProjectileView
    {
        public GameObject HitEffect;
        public SoundsId HitSound;

        public virtual bool IsPersistedAfterHit()
        {
            return false;
        }

        public virtual void OnHit()
        {
        }

        public bool HasHitEffect()
        {
            return HitEffect != null;
        }

        public string GetHitEffectName()
        {
            // Returns the assigned object's name, which ProjectileHitSystem appends to its
            // resource folder after checking HasHitEffect.
            return HitEffect.name;
        }

        public SoundsId GetHitSound()
        {
            return HitSound;
        }

        public virtual Vector3 Interpolate(float percentage, Vector3 origin, Vector3 target)
        {
            PointToTarget(target);
            return InterpolatePosition(percentage, origin, target);
        }
        
        
        private void PointToTarget(Vector3 target)
        {
            // The direction is taken from the position before this call's move, and y is zeroed so
            // that only yaw changes.
            Vector3 direction = target - transform.position;
            direction.y = 0;
            Quaternion rotation = Quaternion.LookRotation(direction);
            transform.rotation = rotation;
        }
        
        private Vector3 InterpolatePosition(float percentage, Vector3 origin, Vector3 target)
        {
            Vector3 position = Vector3.Lerp(origin, target, percentage);
            transform.position = position;
            return position;
        }
    }
}
