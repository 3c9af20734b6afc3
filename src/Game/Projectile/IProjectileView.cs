using Sound;
using UnityEngine;

namespace Game.Projectile
{
    /// <summary>
    /// A projectile's view: the path it flies and what happens when it hits.
    /// </summary>
    public interface IProjectileView
    {
        bool IsPersistedAfterHit();

        void OnHit();

        bool HasHitEffect();

        string GetHitEffectName();

        SoundsId GetHitSound();

        Vector3 Interpolate(float percentage, Vector3 origin, Vector3 target);
    }
}
