/*
 * Simulates an AI opponent answering. Each step adds its fixed delta to a timer, and when the
 * timer passes the answer frequency it resets, and a random draw decides by the answer accuracy
 * whether gems are earned through the entity factory.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Game.Factory;
using DeterministicSimulation;
using Entitas;

namespace Game.Ai
{
    public class AiAnswerSystem : ReactiveSystem<GameEntity>
    {
        /// <summary>
        /// Resolution of the random draw: values 0 to 999 divided by 1000 give fractions from 0 to
        /// 0.999.
        /// </summary>
        private const int RandomPrecision = 1000;

        private readonly IEntityFactory _entityFactory;
        private readonly fint _answerFrequency;
        private readonly int _gemsPerAnswer;
        private readonly fint _answerAccuracy;

        private readonly Random _random;

        /// <summary>
        /// Set back to zero rather than reduced by the frequency, so any time beyond the threshold
        /// is dropped.
        /// </summary>
        private fint _answerTimer;

        public AiAnswerSystem(Contexts contexts, IEntityFactory entityFactory, fint answerAccuracy, fint answerFrequency, int gemsPerAnswer) : base(contexts.game)
        {
            _entityFactory = entityFactory;
            _answerTimer = fint.zero;
            _answerFrequency = answerFrequency;
            _gemsPerAnswer = gemsPerAnswer;
            _answerAccuracy = answerAccuracy;
            _random = new Random();
        }

        private void ExecuteAiAnswer(fint deltaTime)
        {
            _answerTimer += deltaTime;

            // The comparison is strict: with frequency 2 and delta 1 the timer reads 1, 2, then 3,
            // so an answer is tried every third step.
            if (_answerTimer > _answerFrequency)
            {
                _answerTimer = fint.zero;
                // For example, accuracy 0.7 lets draws 0 to 699 succeed, 700 of 1000 or 70%;
                // accuracy 1 always succeeds and 0 never does.
                if (fint.CreateFromFraction(_random.Next(0, RandomPrecision), RandomPrecision) < _answerAccuracy)
                {
                    _entityFactory.EarnGems(_gemsPerAnswer, true);
                }
            }
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Step, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity)
        {
            return true;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (var step in entities)
            {
                ExecuteAiAnswer(step.step.FixedDeltaTime);
            }
        }
    }
}
