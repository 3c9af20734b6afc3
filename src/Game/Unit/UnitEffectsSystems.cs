/*
 * Groups the presentation systems for unit spawn, death, attack sound, attack effect and damage
 * effect into one Entitas Feature.
 */
using Game.Sound;
using Entitas;

namespace Game.Unit
{
    public sealed class UnitEffectsSystems : Feature
    {
        public UnitEffectsSystems(Contexts contexts)
        {
            Add(new UnitSpawnEffectSystem(contexts));
            Add(new UnitDeathEffectSystem(contexts));
            Add(new UnitAttackSoundSystem(contexts));
            Add(new UnitAttackEffectSystem(contexts));
            Add(new UnitDamageEffectSystem(contexts));
        }
    }
}
