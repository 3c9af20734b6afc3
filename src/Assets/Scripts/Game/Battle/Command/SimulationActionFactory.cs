/*
 * Converts received battle commands into simulation actions for the lockstep simulation. Time
 * becomes a TimeAction for its step, PlayerEvent becomes a PlayCardAction built from the nested
 * event JSON, and EndBattle becomes a StopSimulationAction; any other type logs a warning and
 * gives null.
 */
using System;

using Garvotor.Json;
using DeterministicSimulation;

using Assets.Scripts.Game.Simulation;
using Assets.Scripts.Game.Factory;
using Assets.Scripts.Game.Battle.Data;
using Assets.Scripts.Utils.Log;
using Assets.Scripts.Game.Battle.Command;

namespace Assets.Scripts.Game.Battle.Command
{
	public class SimulationActionFactory : ISimulationActionFactory
	{
		private readonly IEntityFactory _entityFactory;
		/// <summary>
		/// Compared with each event's UserId to tell local plays from the other player's.
		/// </summary>
		private readonly string _localUserId;

		public SimulationActionFactory(IEntityFactory factory, string localUserId)
		{
			_entityFactory = factory;
            _localUserId = localUserId;
        }

		public SimulationAction FromBattleCommand(BattleCommand command)
		{
			SimulationAction action = null;
			switch (command.Type)
			{
				case BattleCommandType.Time:
					action = new TimeAction(command.LockStepId);
					break;

				case BattleCommandType.PlayerEvent:
					// The event payload is a second JSON document inside the command, so it is
					// parsed separately.
					var playerEventCommandJson = ((BattleCommandPlayerEvent) command).EventDataJson;
					var playerEventCommandData = JsonUtils.ToObject<BattlePlayerEventData>(playerEventCommandJson);
					action = new PlayCardAction(
						_entityFactory,
						_localUserId != playerEventCommandData.UserId,
						playerEventCommandData.CardName,
						playerEventCommandData.Lane,
						fint.CreateFromString(playerEventCommandData.Position),
						command.LockStepId,
						playerEventCommandData.UserId
						);
					break;

				case BattleCommandType.EndBattle:
					DLog.InfoFormat("LockstepId end battle {0}", command.LockStepId);
					action = new StopSimulationAction(_entityFactory, command.LockStepId);
					break;
				// Callers get null for types that have no simulation action.
				default:
					DLog.Warning("Unknown action");
					break;
			}

			return action;
		}
	}
}
