/*
 * Gives a straight projectile an arc. The base class blends and aims, then a parabola adds height
 * that is 0 at both ends and MaxHeight at the midpoint.
 */
using UnityEngine;

namespace Game.Projectile.Views
{
    public class ParabolicProjectileView : StraightProjectileView
    {
        public float MaxHeight = 5f;

        public override Vector3 Interpolate(float percentage, Vector3 origin, Vector3 target)
        {
            Vector3 position = base.Interpolate(percentage, origin, target);

            float a = -4 * MaxHeight;
            // For example, MaxHeight 5 at percentage 0.25 gives -20 * 0.0625 + 5 = 3.75.
            float height = a * (percentage - 0.5f) * (percentage - 0.5f) + MaxHeight;

            this.transform.position = position + Vector3.up * height;

            return this.transform.position;
        }
    }
}
