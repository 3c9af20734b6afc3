using Sound;
using UnityEngine;

namespace Game.Unit
{
    /// <summary>
    /// A unit's view: its projectile, attack and damage effects and sounds.
    /// </summary>
    public interface IUnitView
    {
        bool HasProjectile();

        string GetProjectileName();

        Vector3 GetProjectileOrigin();

        bool HasAttackEffect();

        string GetAttackEffectName();

        bool HasDamageEffect();

        string GetDamageEffectName();

        SoundsId GetAttackSoundId();

        SoundsId GetDamageSoundId();
    }
}
