/*
 * Applies gem change requests. For each new GemChange entity, it adds the amount to every player
 * gem entity on the same team and clamps the result between zero and the max. It then flags the
 * request for destruction. The filter accepts everything the collector gathers.
 */
using System.Collections.Generic;
using DeterministicSimulation;
using Entitas;

namespace Assets.Scripts.Game.Gem
{
    public class GemChangeSystem : Entitas.ReactiveSystem<GameEntity>
    {
        private readonly Entitas.IGroup<GameEntity> _group;
        private readonly fint _maxGems;
        
        public GemChangeSystem(Contexts contexts, int maxGems) : base(contexts.game)
        {
            _maxGems = fint.CreateFromInt(maxGems);
            _group = contexts.game.GetGroup(Entitas.Matcher<GameEntity>.AllOf(GameMatcher.PlayerGem));
        }

        protected override Entitas.Collector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.GemChange.Added());
        }

        protected override bool Filter(GameEntity entity)
        {
            return true;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (var gemChangeEntity in entities)
            {
                foreach (var gemsEntity in _group.GetEntities())
                {
                    if (gemsEntity.isEnemy == gemChangeEntity.isEnemy)
                    {
                        // For example, with max 10 and current 8.5, a change of +3 gives 11.5 and
                        // is clamped to 10, while a change of -10 gives -1.5 and is clamped to 0.
                        fint newPlayerGemValue = gemsEntity.playerGem.Value + fint.CreateFromInt(gemChangeEntity.gemChange.Value);
                        
                        if (newPlayerGemValue > _maxGems)
                        {
                            newPlayerGemValue = _maxGems;
                        }
                        else if (newPlayerGemValue < fint.zero)
                        {
                            newPlayerGemValue = fint.zero;
                        }

                        gemsEntity.ReplacePlayerGem(newPlayerGemValue);
                    }
                }

                // The request is destroyed even when no gem entity matched its team, so it never
                // applies twice.
                gemChangeEntity.isDestroying = true;
            }
        }
    }
}
