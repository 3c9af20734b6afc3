/*
 * A MonoBehaviour on a unit prefab that exposes, through IUnitView, the unit's projectile, attack
 * effect and damage effect prefabs and the sounds it plays. UnitViewComponent stores that
 * interface on a game entity.
 */
using Entitas;
using Sound;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Unit
{
    public class UnitView : MonoBehaviour, IUnitView
    {
        public GameObject Projectile;
        public GameObject AttackEffect;
        public GameObject DamageEffect;
        public Transform ProjectileSpawnOrigin;
        /// <summary>
        /// Public fields with defaults, so each prefab can pick other sounds in the Inspector.
        /// </summary>
        public SoundsId SpawnSoundId = SoundsId.SpawnUnit;
        public SoundsId AttackSoundId = SoundsId.AttackGeneric1;
        public SoundsId DamageSoundId = SoundsId.HitBoy;

        public bool HasProjectile()
        {
            return Projectile != null;
        }

        /// <summary>
        /// Reads Projectile without a null test, so it belongs after HasProjectile returns true;
        /// the same holds for the effect name getters.
        /// </summary>
        public string GetProjectileName()
        {
            return Projectile.name;
        }

        /// <summary>
        /// Falls back to the unit's own position when no spawn origin transform is assigned.
        /// </summary>
        public Vector3 GetProjectileOrigin()
        {
            return ProjectileSpawnOrigin != null
                ? ProjectileSpawnOrigin.position
                : transform.position;
        }

        public bool HasAttackEffect()
        {
            return AttackEffect != null;
        }

        public string GetAttackEffectName()
        {
            return AttackEffect.name;
        }

        public string GetDamageEffectName()
        {
            return DamageEffect.name;
        }

        public bool HasDamageEffect()
        {
            return DamageEffect != null;
        }

        public SoundsId GetAttackSoundId()
        {
            return AttackSoundId;
        }

        public SoundsId GetDamageSoundId()
        {
            return DamageSoundId;
        }

        public SoundsId GetSpawnSoundId()
        {
            return SpawnSoundId;
        }
    }

    [Game]
    public sealed class UnitViewComponent : IComponent
    {
        public IUnitView View;
    }
}
