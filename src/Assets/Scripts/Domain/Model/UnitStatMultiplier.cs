/*
 * Holds the float factors UnitMultipliedStats applies to base Damage and Health; a factor of 1.0
 * leaves a stat unchanged, and no range is enforced.
 */
namespace Assets.Scripts.Domain.Model
{
    public class UnitStatMultiplier
    {
        public UnitStatMultiplier(float damageMultiplier, float healthMiltiplier)
        {
            DamageMultiplier = damageMultiplier;
            HealthMultiplier = healthMiltiplier;
        }

        public float DamageMultiplier
        {
            get; private set;
        }

        public float HealthMultiplier
        {
            get; private set;
        }
    }
}
