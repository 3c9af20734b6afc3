/*
 * Turns each entity carrying a simulation action into an outgoing play-card message. When the
 * SimulationAction component is added, the action's lane, unit name, position and user id are sent
 * through the battle connection client, and the entity is flagged for destruction so each request
 * is sent only once.
 */
using System.Collections.Generic;
using Assets.Scripts.Game.Battle.Connection;
using Entitas;

namespace Assets.Scripts.Game.Simulation
{
    public class CommandSystem : ReactiveSystem<GameEntity>
    {
        private readonly IBattleConnectionClient _client;

        public CommandSystem(Contexts contexts, IBattleConnectionClient client) : base(contexts.game)
        {
            _client = client;
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.SimulationAction, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasSimulationAction;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            foreach (GameEntity entity in entities)
            {
                SimulationActionComponent simulationActionComponent = entity.simulationAction;
                // Precondition: every action that reaches this system must be a PlayCardAction.
                // Any other SimulationAction subtype makes this cast throw InvalidCastException.
                var playCardAction = (PlayCardAction) simulationActionComponent.action;
                _client.SendUseCard(playCardAction.Lane, playCardAction.UnitName, playCardAction.Position.ToString(), playCardAction.UserId);
                entity.isDestroying = true;
            }
        }
    }
}
