/*
 * Runs the game systems at a fixed step, in lockstep with server commands. Update turns real frame
 * time into whole simulation steps. Every lockStepRate steps, a step waits until the server's
 * batch for that lockstep has arrived, which is marked by a TIME action, and then runs all of that
 * batch's actions before the systems execute. AddLockstep feeds commands in and records the latest
 * lockstep id seen, and UpdateTimeSpeedScale raises Unity's time scale when the local step lags
 * behind that id. Update does nothing until Start is called, and StopServerCommands lets steps run
 * without waiting for lockstep batches.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Game.Battle.Command;
using Assets.Scripts.Game.Factory;
using Assets.Scripts.Utils.Log;
using DeterministicSimulation;
using UnityEngine;

namespace Assets.Scripts.Game.Simulation
{
    public class Simulation : ISimulation
    {
        private fint _accumulatedTime;
        private int _step;
        private readonly fint _simulationDeltaTime;
        private readonly IBattleSystem _systems;
        private bool _running;
        private fint _simulationTime;
        private int _lastLockStepIdReceived;
        /// <summary>
        /// Actions grouped by the lockstep id they belong to. A batch is removed once it has
        /// executed.
        /// </summary>
        private readonly Dictionary<int, List<SimulationAction>> _pendingActions;
        private readonly int _lockStepRate;
        private readonly SimulationActionFactory _simulationActionFactory;
        private bool _shouldProcessServerCommands;
        /// <summary>
        /// Number of lockstep batches that must arrive before any step runs. It also sets the lag
        /// at which the time scale starts to rise.
        /// </summary>
        private const int LockStepsToWaitBeforeStarting = 4;

        private readonly float _minDifForTimeScale;
        private readonly float _maxDifForTimeScale;

        private const float MaxTimeScale = 3f;
        private const float MinTimeScale = 1f;

        public Simulation(IBattleSystem systems, fint simulationRate, int lockStepRate, IEntityFactory entityFactory, string locaUserId)
        {
            _accumulatedTime = fint.zero;
            _simulationDeltaTime = simulationRate;
            _step = 1;
            _simulationTime = fint.zero;
            _systems = systems;
            _running = false;
            _lastLockStepIdReceived = 0;
            _pendingActions = new Dictionary<int, List<SimulationAction>>();
            _simulationActionFactory = new SimulationActionFactory(entityFactory, locaUserId);
            _shouldProcessServerCommands = true;
            _lockStepRate = lockStepRate;
            // With MinTimeScale at 1 this equals the lag threshold tested in UpdateTimeSpeedScale.
            // For example, lockStepRate 5 gives 20 steps, and the maximum is then 40.
            _minDifForTimeScale = _lockStepRate * LockStepsToWaitBeforeStarting * MinTimeScale;
            _maxDifForTimeScale = _minDifForTimeScale * 2f;
        }

        public void Start()
        {
            _running = true;
        }

        public void Stop()
        {
            _running = false;
            UnityEngine.Time.timeScale = 1f;
        }

        public void Update(float realDeltaTime)
        {
            if (!_running)
                return;

            // Frame time carries over between calls so that fractional steps add up. For example,
            // with a 0.05 step and 0.12 accumulated, two steps run and 0.02 is kept.
            _accumulatedTime += fint.CreateFromFloat_Warning(realDeltaTime);

            while (_accumulatedTime >= _simulationDeltaTime)
            {
                // Time is used up even when ExecuteStep is waiting or blocked, so a stalled step
                // does not bring a burst of catch-up steps later.
                ExecuteStep();
                _accumulatedTime -= _simulationDeltaTime;
            }

            UpdateTimeSpeedScale();
        }

        private void UpdateTimeSpeedScale()
        {
            // Lag in steps between the last received lockstep and the local step. For example,
            // rate 5, last id 10 and step 21 give 50 - 21 = 29.
            int difference = (_lastLockStepIdReceived * _lockStepRate) - _step;
            if (difference > _lockStepRate * LockStepsToWaitBeforeStarting)
            {
                // Maps lag between the minimum and the maximum onto 0..1. Mathf.Lerp clamps t, so
                // the scale stays between 1 and 3. Continuing the example, t = (29 - 20) / 20 =
                // 0.45, which gives a scale of 1.9.
                float t = (difference - _minDifForTimeScale) / (_maxDifForTimeScale - _minDifForTimeScale);
                float timeScale = Mathf.Lerp(MinTimeScale, MaxTimeScale, t);
                UnityEngine.Time.timeScale = timeScale;
            }
            else if (UnityEngine.Time.timeScale > MinTimeScale)
            {
                // Normal speed comes back once the lag falls to the threshold or below.
                UnityEngine.Time.timeScale = MinTimeScale;
            }
        }

        public void ExecuteStep()
        {
            // Nothing runs until a lockstep id of 4 or more has arrived, which leaves a buffer of
            // received batches before play starts.
            if (_lastLockStepIdReceived < LockStepsToWaitBeforeStarting)
            {
                DLog.InfoFormat("No llegué a recibir lockStepId {0}", _lastLockStepIdReceived);
                return;
            }

            var processStep = true;
            // Only steps that fall on a lockstep boundary wait for server data. For example, with
            // rate 5, steps 5, 10 and 15 check locksteps 1, 2 and 3.
            if (_shouldProcessServerCommands && _step % _lockStepRate == 0)
            {
                if (!ProcessLockStep())
                {
                    // When the batch is not complete, the step counter does not advance, so the
                    // same boundary is tried again on the next step.
                    processStep = false;
                    DLog.InfoFormat("Estoy bloqueado {0} ultimo recibido {1}", _step, _lastLockStepIdReceived * _lockStepRate);
                }
            }

            if (processStep)
            {
                // Execute then Cleanup makes up one full tick of the systems. The step count and
                // simulated time advance only after that tick.
                _systems.Execute();
                _systems.Cleanup();

                _step++;
                _simulationTime += _simulationDeltaTime;
            }
        }

        private bool ProcessLockStep()
        {
            // Integer division maps the boundary step to its lockstep id.
            int lockStepId = _step / _lockStepRate;
            bool canBeProcessed = CanBeProcessed(lockStepId);
            if (canBeProcessed)
            {
                List<SimulationAction> actions = _pendingActions[lockStepId];
                if (actions == null)
                {
                    throw new Exception("No hay acciones para lockStepId " + lockStepId);
                }

                // Actions run in the order AddLockstep added them. The batch is then dropped so it
                // can never run twice.
                actions.ForEach(action => action.Execute());
                _pendingActions.Remove(lockStepId);
            }

            return canBeProcessed;
        }

        private bool CanBeProcessed(int lockStepId)
        {
            bool result = false;
            if (_pendingActions.TryGetValue(lockStepId, out List<SimulationAction> actions))
            {
                // A batch counts as complete only once it holds a TIME action. Other actions for
                // the same id may arrive earlier and wait here.
                var hasTimeAction = actions.Find(action => action.Type == SimulationActionType.TIME) != null;
                result = hasTimeAction;
            }

            return result;
        }

        public int GetStep()
        {
            return _step;
        }

        public fint GetSimulationTime()
        {
            return _simulationTime;
        }

        public void AddLockstep(BattleCommand command)
        {
            // Only TIME commands update the last received lockstep. This happens before
            // conversion, so the id moves even if the factory returns no action.
            if (command.Type == BattleCommandType.Time)
            {
                _lastLockStepIdReceived = command.LockStepId;
            }

            SimulationAction action = _simulationActionFactory.FromBattleCommand(command);
            // Commands that the factory does not turn into an action are dropped.
            if (action == null)
            {
                return;
            }
            
            if (_pendingActions.ContainsKey(command.LockStepId))
            {
                _pendingActions[command.LockStepId].Add(action);
            }
            else
            {
                var actions = new List<SimulationAction> {action};
                _pendingActions.Add(command.LockStepId, actions);
            }
        }

        public void StopServerCommands()
        {
            // From here on, boundary steps neither wait for pending batches nor execute them.
            _shouldProcessServerCommands = false;
        }
    }
}
