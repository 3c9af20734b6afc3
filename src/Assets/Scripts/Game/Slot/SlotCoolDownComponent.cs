/*
 * Cooldown state for the slot at SlotPosition. CoolDown is the full length and CurrentCoolDown is
 * what remains; zero or less means the slot is ready.
 */
using DeterministicSimulation;
using Entitas;

namespace Assets.Scripts.Game.Slot
{
    [Game]
    public class SlotCoolDownComponent : IComponent
    {
        public int SlotPosition;
        public fint CoolDown;
        public fint CurrentCoolDown;
    }
}
