/*
 * Keeps the unique match countdown. Initialize sets it to the configured number of whole seconds,
 * and each added Step then subtracts the step's fixed delta until the match is flagged as ended.
 * Each update stores both the exact remaining time and its ceiling in whole seconds. It also
 * queues a beep sound whenever that ceiling drops while fewer than MinSecondsToStartTimeOverAlarm
 * seconds remain.
 */
using DeterministicSimulation;
using Entitas;
using System.Collections.Generic;
using Assets.Scripts.Extensions;
using Sound;

namespace Assets.Scripts.Game.Time
{
    public class MatchTimeSystem : ReactiveSystem<GameEntity>, IInitializeSystem
    {
        private readonly GameContext _context;
        private readonly fint _initialMatchTime;
        private const int MinSecondsToStartTimeOverAlarm = 30;

        public MatchTimeSystem(Contexts contexts, int initialMatchTime) : base(contexts.game)
        {
            _context = contexts.game;
            _initialMatchTime = fint.CreateFromInt(initialMatchTime);
        }

        public void Initialize()
        {
            // On this first call no RemainingTime exists yet, so ShouldPlayBeepSound returns false
            // and no beep is queued.
            SetRemainingTime(_initialMatchTime);
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Step.Added());
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasStep;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            if (_context.hasMatchEnded)
            {
                return;
            }

            // remainingTime is read inside the lambda for each step, so several collected steps
            // accumulate rather than overwrite one another.
            entities.ForEach(entity => SetRemainingTime(_context.remainingTime.RemainingTime - entity.step.FixedDeltaTime));
        }

        /// <summary>
        /// Clamps at zero. Once the clock reaches zero it stays there, and no further beeps follow
        /// because the ceiling can no longer drop.
        /// </summary>
        private void SetRemainingTime(fint remainingTime)
        {
            fint newRemainingTime = remainingTime;
            if (newRemainingTime < fint.zero)
            {
                newRemainingTime = fint.zero;
            }

            if (ShouldPlayBeepSound(newRemainingTime))
            {
                _context.PlaySound(SoundsId.Beep);
            }

            _context.ReplaceRemainingTime(newRemainingTime.Ceil().ToInt(), newRemainingTime);
        }

        /// <summary>
        /// Compares the stored value from before this update with the new one. For example, stored
        /// 10.2 (RemainingSeconds 11) and new 9.9 give ceilings 11 and 10, so it beeps; going from
        /// 9.9 to 9.7 keeps the ceiling at 10 and does not.
        /// </summary>
        private bool ShouldPlayBeepSound(fint newRemainingTime)
        {
            return _context.hasRemainingTime &&
                   _context.remainingTime.RemainingSeconds < MinSecondsToStartTimeOverAlarm &&
                   _context.remainingTime.RemainingTime.Ceil() > newRemainingTime.Ceil();
        }
    }
}
