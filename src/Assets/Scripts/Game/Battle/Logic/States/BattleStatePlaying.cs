/*
 * Runs a battle as a lock-step simulation. StartBattle checks the step rates, builds the ECS
 * systems for the player and the opponent, wraps them in a Simulation, subscribes to match-ended
 * and stop-simulation entities, then initializes and starts. Each received command is added as a
 * lock step, and each update advances the simulation. A match-ended entity sends finish battle to
 * the client; a stop-simulation entity detaches the handlers, stops server commands and reports
 * the battle's end. Leaving the state stops the simulation and resets the systems.
 */
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Game.Battle.Command;
using Assets.Scripts.Game.Battle.Connection;
using Assets.Scripts.Game.Battle.Connection.Connector;
using Assets.Scripts.Game.Factory;
using Assets.Scripts.Utils.Log;
using DeterministicSimulation;
using Entitas;

namespace Assets.Scripts.Game.Battle.Logic.States
{
    public class BattleStatePlaying : BattleStateLogic
    {
        private Scripts.Game.Simulation.ISimulation _simulation;
        private readonly Contexts _contexts;
        private readonly IEntityFactory _entityFactory;
        private IBattleSystem _systems;
        private fint _simulationRate;
        private readonly IBattleSystemCreator _creator;
        private readonly IBattleConnectionClient _client;
        private int _stepsPerSecond;

        public BattleStatePlaying(IBattleConnectionClient client, IBattleSystemCreator creator, IEntityFactory entityFactory)
        {
            _creator = creator;
            _entityFactory = entityFactory;
            _client = client;
        }

        public void StartBattle(int stepsPerSecond, int lockStepRate)
        {
            // Non-positive rates end the battle instead, since the step length 1 / stepsPerSecond
            // needs a positive rate.
            if (stepsPerSecond <= 0 || lockStepRate <= 0)
            {
                DLog.ErrorFormat("Invalid params: {0} {1}", stepsPerSecond.ToString(), lockStepRate.ToString());
                stateMachine.EndBattle();
                return;
            }

            _stepsPerSecond = stepsPerSecond;
            // Step length in seconds; 20 steps per second gives 0.05.
            _simulationRate = fint.CreateFromFloat_Warning(1f / stepsPerSecond);
            // Needs the battle info that the state machine stored just before switching here.
            var opponentPlayerId = stateMachine.OpponentBattleData.Id;
            var playerId = stateMachine.PlayerBattleData.Id;
            _systems = _creator.Create(_simulationRate, playerId, opponentPlayerId);
            _simulation = new Scripts.Game.Simulation.Simulation(_systems, _simulationRate, lockStepRate, _entityFactory,
                playerId);
            // Handlers are attached before Initialize and Start, so they are already in place when
            // the systems first run.
            _systems.GetContext().game.GetGroup(GameMatcher.MatchEnded).OnEntityAdded += OnSendMatchEnded;
            _systems.GetContext().game.GetGroup(GameMatcher.StopSimulation).OnEntityAdded += OnStopSimulation;
            _systems.Initialize();
            _simulation.Start();
        }

        private void OnSendMatchEnded(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
        {
            SendCommandIfBattleFinished();
        }

        private void OnStopSimulation(IGroup<GameEntity> group, GameEntity entity, int index, IComponent component)
        {
            // Handlers are detached first, so a later match-ended or stop entity does not trigger
            // them again.
            DetachEvents();
            DLog.Error("OnStopSimulation");
            _simulation.StopServerCommands();
            stateMachine.OnBattleEnd();
        }

        private void DetachEvents()
        {
            _systems.GetContext().game.GetGroup(GameMatcher.MatchEnded).OnEntityAdded -= OnSendMatchEnded;
            _systems.GetContext().game.GetGroup(GameMatcher.StopSimulation).OnEntityAdded -= OnStopSimulation;
        }

        public override void OnBattleCommandReceived(BattleCommand command)
        {
            // Every received command, time commands included, goes to the simulation as a lock
            // step.
            _simulation.AddLockstep(command);
        }

        public override void OnBattleConnectionStateChanged(BattleConnectionState state)
        {
            switch (state)
            {
                // A dropped connection during play returns to None; every other state change is
                // only logged.
                case BattleConnectionState.Disconnected:
                    DLog.Error("Disconnect");
                    stateMachine.SwitchToState(BattleState.None);
                    break;
                default:
                    DLog.ErrorFormat("Change of connection state {0}", state.ToString());
                    break;
            }
        }

        protected override void OnUpdateState(float deltaTime)
        {
            _simulation.Update(deltaTime);
        }

        protected override void OnExitState()
        {
            StopGame();
        }

        private void StopGame()
        {
            // Null checks cover an exit after StartBattle returned early on bad rates, when
            // nothing was created.
            if (_simulation != null)
            {
                _simulation.Stop();
            }

            if (_systems != null)
            {
                _systems.Reset();
            }

            _systems = null;
            _simulation = null;
        }

        private void SendCommandIfBattleFinished()
        {
            // Does nothing unless the game context has a match-ended component.
            if (!_systems.GetContext().game.hasMatchEnded) return;
            DLog.Info("Match ended");
            var winner = _systems.GetContext().game.matchEnded.MatchResult;
            // Draw sends an empty winner id, Win sends the player's id, and any other result sends
            // the opponent's id.
            var winnerId = winner == MatchResult.Draw? string.Empty : (winner == MatchResult.Win ? stateMachine.PlayerBattleData.Id : stateMachine.OpponentBattleData.Id);
            // Remaining match time times steps per second; 12 left at 20 steps per second gives
            // 240.
            var currentTimeStep = _systems.GetContext().game.matchEnded.RemainingMatchTime * _stepsPerSecond;
            _client.SendFinishBattle(currentTimeStep, winnerId);
        }
    }
}
