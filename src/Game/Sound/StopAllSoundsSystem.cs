/*
 * Stops all sounds through the sound manager when a StopAllSounds flag is added.
 */
using System.Collections.Generic;
using Entitas;
using Sound;

namespace Game.Sound
{
    public sealed class StopAllSoundsSystem : ReactiveSystem<GameEntity>
    {
        private readonly ISoundManager _soundManager;

        public StopAllSoundsSystem(Contexts contexts, ISoundManager soundManager) : base(contexts.game)
        {
            _soundManager = soundManager;
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.StopAllSounds.Added());
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.isStopAllSounds;
        }

        /// <summary>
        /// The entity list is ignored, so any number of requests collected together lead to a
        /// single StopAll call.
        /// </summary>
        protected override void Execute(List<GameEntity> entities)
        {
            _soundManager.StopAll();
        }
    }
}
