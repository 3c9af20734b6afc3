/*
 * Counts down slot cooldowns by the fixed time of each simulation step. Every added Step entity
 * triggers one pass over all SlotCoolDown entities, so several steps collected before one run are
 * each applied in turn. TryPlayCardSystem restarts a cooldown by setting CurrentCoolDown back to
 * CoolDown, and this system then lowers it to zero.
 */
using Entitas;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;
using DeterministicSimulation;

namespace Assets.Scripts.Game.Slot
{
    public class SlotCoolDownSystem : ReactiveSystem<GameEntity>
    {
        private readonly IGroup<GameEntity> _group;

        public SlotCoolDownSystem(Contexts contexts) : base(contexts.game)
        {
            _group = contexts.game.GetGroup(GameMatcher.SlotCoolDown);
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Step.Added());
        }
        protected override bool Filter(GameEntity entity)
        {
            return true;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (GameEntity step in entities)
            {
                // Each collected step visits every slot once, so two collected steps lower each
                // cooldown by two deltas.
                foreach (var slot in _group.GetEntities())
                {
                    UpdateCoolDown(step.step.FixedDeltaTime, slot);
                }
            }
        }

        /// <summary>
        /// Subtracts deltaTime and clamps the result at zero. For example, CurrentCoolDown 1 with
        /// delta 3 gives 0, not -2. A slot already at zero is not replaced, so idle slots get no
        /// ReplaceSlotCoolDown call on each step.
        /// </summary>
        private void UpdateCoolDown(fint deltaTime, GameEntity coolDownEntity)
        {
            fint currentCoolDown = coolDownEntity.slotCoolDown.CurrentCoolDown;
            bool cooldownStarted = currentCoolDown > fint.zero;
            fint newCoolDown = currentCoolDown - deltaTime;

            if (newCoolDown < fint.zero)
            {
                newCoolDown = fint.zero;
            }

            if (cooldownStarted)
            {
                coolDownEntity.ReplaceSlotCoolDown(
                    coolDownEntity.slotCoolDown.SlotPosition,
                    coolDownEntity.slotCoolDown.CoolDown,
                    newCoolDown);
            }
        }
    }
}
