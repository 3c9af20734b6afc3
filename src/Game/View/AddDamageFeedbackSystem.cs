/*
 * Starts a damage flash on entities that become Damaged. The color and duration are read from the
 * game settings at the moment of the hit. The flash starts with zero elapsed time.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace Game.View
{
    public class AddDamageFeedbackSystem : ReactiveSystem<GameEntity>
    {
        private readonly Ui.Settings.IGameSettings _gameSettings;

        public AddDamageFeedbackSystem(Contexts contexts, Ui.Settings.IGameSettings gameSettings) : base(contexts.game)
        {
            _gameSettings = gameSettings;
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Damaged, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity)
        {
            // Entities still flashing from an earlier hit are skipped, so a new hit does not
            // restart the flash.
            return entity.isDamaged && !entity.hasDamageFeedback;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            for (var index = 0; index < entities.Count; index++)
            {
                var entity = entities[index];
                // Settings are read per entity, so entities in the same batch all get whatever
                // values the settings return at that moment.
                var feedbackDuration = _gameSettings.GetDamageFeedbackDuration();
                var feedbackColor = _gameSettings.GetDamageFeedbackColor();

                entity.AddDamageFeedback(feedbackColor, 0f, feedbackDuration);
            }
        }
    }
}
