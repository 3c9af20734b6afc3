/*
 * Runs the velocity steps in order: count down buffs, reset from base velocity, apply buff
 * multipliers, then apply tackle velocity.
 */
using Game.Specials.Tackle;
using Entitas;

namespace Game.Velocity
{
    public sealed class VelocityComputationSystems : Feature
    {
        public VelocityComputationSystems(Contexts contexts) : base("Velocity computation systems")
        {
            Add(new DecreaseVelocityBuffSystem(contexts));
            Add(new ResetVelocitySystem(contexts));
            Add(new ApplyVelocityBuffSystem(contexts));
            Add(new ApplyTackleVelocitySystem(contexts));
        }
    }
}
