/*
 * Turns a JSON battle command into the concrete subclass that its Type field names. FromJson first
 * reads the JSON as a plain BattleCommand just to learn the type. GetInstanceFromType then reads
 * the same JSON again as the matching subclass. SimulationHash and unknown types give null, and
 * unknown types also log an error.
 */
using Garvotor.Json;
using Assets.Scripts.Utils.Log;

namespace Assets.Scripts.Game.Battle.Command {
    public class BattleCommandFactory : IBattleCommandFactory {
        /// <summary>
        /// Returns null when no subclass is mapped for the type.
        /// </summary>
        private BattleCommand GetInstanceFromType(BattleCommandType type, string json) {
            BattleCommand command = null;
            switch (type) {
                case BattleCommandType.Login:
                    command = JsonUtils.ToObject<BattleCommandLogin>(json);
                    break;

                case BattleCommandType.LoginResponse:
                    command = JsonUtils.ToObject<BattleCommandLoginResponse>(json);
                    break;

                case BattleCommandType.FindBattle:
                    command = JsonUtils.ToObject<BattleCommandFindBattle>(json);
                    break;

                case BattleCommandType.StartBattle:
                    command = JsonUtils.ToObject<BattleCommandStartBattle>(json);
                    break;

                case BattleCommandType.EndBattle:
                    command = JsonUtils.ToObject<BattleCommandEndBattle>(json);
                    break;

                case BattleCommandType.Time:
                    command = JsonUtils.ToObject<BattleCommandTime>(json);
                    break;

                case BattleCommandType.ServerInfo:
                    command = JsonUtils.ToObject<BattleCommandServerInfo>(json);
                    break;

                case BattleCommandType.PlayerEvent:
                    command = JsonUtils.ToObject<BattleCommandPlayerEvent>(json);
                    break;

                // No class is built for this type, so the caller receives null.
                case BattleCommandType.SimulationHash:
                    break;

                case BattleCommandType.BattleFinished:
                    command = JsonUtils.ToObject<BattleCommandBattleFinished>(json);
                    break;

                default:
                    DLog.Error("Missing command type {0} in BattleCommandFactory", type.ToString());
                    break;
            }

            // Only successfully built commands are logged, together with their lockstep id.
            if (command != null) {
                DLog.InfoFormat("Command Type {0} and lockstep {1}", command.Type, command.LockStepId);
            }

            return command;
        }

        public BattleCommand FromJson(string json) {
            // Two passes over the same string: this one only supplies Type, and the second one
            // fills in the subclass fields.
            var battleCommand = JsonUtils.ToObject<BattleCommand>(json);
            var command = GetInstanceFromType(battleCommand.Type, json);
            return command;
        }
    }
}
