/*
 * Recomputes hero moods whenever a health component is added to a player entity. It reads both
 * players' health. Each hero is happy when its own side has more health and angry when its side
 * has less; equal health gives neither. Heroes are split by the isEnemy flag, so local heroes
 * compare local against remote health and enemy heroes compare the reverse.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;

namespace Game.Hero
{
    public class ComputeHeroAnimationParametersSystem : ReactiveSystem<GameEntity>
    {
        private readonly IGroup<GameEntity> _playerGroup;
        private readonly IGroup<GameEntity> _heroesGroup;

        public ComputeHeroAnimationParametersSystem(Contexts contexts) : base(contexts.game)
        {
            _heroesGroup = contexts.game.GetGroup(GameMatcher.Hero);
            _playerGroup = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.Health, GameMatcher.Player));
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Health.Added());
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasHealth && entity.hasPlayer;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            // Every hero is updated from the current player group, not only the entities that
            // triggered this batch.
            var players = _playerGroup.GetEntities();
            var localPlayerHealth = GetPlayerHealth(false, players);
            var remotePlayerHealth = GetPlayerHealth(true, players);

            foreach (var heroEntity in _heroesGroup.GetEntities())
            {
                bool isHappy;
                bool isAngry;
                if (!heroEntity.isEnemy)
                {
                    isHappy = localPlayerHealth > remotePlayerHealth;
                    isAngry = localPlayerHealth < remotePlayerHealth;
                }
                else
                {
                    isHappy = localPlayerHealth < remotePlayerHealth;
                    isAngry = localPlayerHealth > remotePlayerHealth;
                }

                heroEntity.ReplaceHeroAnimationParameters(isHappy, isAngry);
            }
        }

        /// <summary>
        /// A missing player, or one without health, counts as zero, e.g. local 80 against a missing
        /// remote makes local heroes happy.
        /// </summary>
        private int GetPlayerHealth(bool enemy, GameEntity[] players)
        {
            var player = players.FirstOrDefault(entity => entity.isEnemy == enemy);
            if (player != null && player.hasHealth)
            {
                return player.health.Value;
            }

            return 0;
        }
    }
}
