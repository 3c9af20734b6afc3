/*
 * Turns Sound entities into playback. Each added Sound is played through the sound manager unless
 * the match has ended and the entity lacks the ignore-match-finish flag. Every collected request
 * entity is flagged for destruction, whether or not it played.
 */
using System.Collections.Generic;
using DeterministicSimulation;
using Entitas;
using Game;
using Sound;

namespace Game.Sound
{
    public sealed class SoundPlayingSystem : ReactiveSystem<GameEntity>
    {
        readonly ISoundManager _soundManager;
        readonly GameContext _gameContext;

        public SoundPlayingSystem(Contexts contexts, ISoundManager soundManager) : base(contexts.game)
        {
            _gameContext = contexts.game;
            _soundManager = soundManager;
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Sound.Added());
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasSound;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            entities.ForEach(PlaySound);
        }

        void PlaySound(GameEntity soundEntity)
        {
            if (!_gameContext.hasMatchEnded || soundEntity.shouldIgnoreMatchFinish)
            {
                _soundManager.Play(soundEntity.sound.Id);
            }

            // Suppressed requests are discarded here rather than kept for later.
            soundEntity.isDestroying = true;
        }
    }
}
