/*
 * When the unique MatchEnded component is added, flags the losing units as dying: every unit on a
 * draw, enemy units on a win and friendly units on a loss. Only the first collected entity is
 * read, because MatchEnded is unique.
 */
using System.Collections.Generic;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Extensions;
using Assets.Scripts.Utils;
using Entitas;

namespace Game.MatchTermination {
    public class KillAllUnitsOnMatchFinishSystem : ReactiveSystem<GameEntity> {
        private readonly IGroup<GameEntity> _unitsGroup;

        public KillAllUnitsOnMatchFinishSystem(Contexts contexts) : base(contexts.game) {
            _unitsGroup = contexts.game.GetGroup(GameMatcher.Unit);
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context) {
            return context.CreateCollector(GameMatcher.MatchEnded, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity) {
            return entity.hasMatchEnded;
        }

        protected override void Execute(List<GameEntity> entities) {
            GameEntity matchEnding = entities[0];
            KillLosingUnits(matchEnding.matchEnded.MatchResult);
        }

        private void KillLosingUnits(MatchResult matchResult) {
            _unitsGroup.GetEntities().ForEach(unit => {
                ProcessLosingUnit(matchResult, unit);
            });
        }

        private void ProcessLosingUnit(MatchResult matchResult, GameEntity unit) {
            // Units that are already dying are skipped, so their flag is never cleared.
            if (unit.isDying) {
                return;
            }
            // On Win, an enemy gets true == true and is marked dying, while a friendly unit gets
            // false == true and stays alive. On Lose the two sides swap.
            unit.isDying = matchResult == MatchResult.Draw || unit.isEnemy == (matchResult == MatchResult.Win);
        }
    }
}
