/*
 * Generic finite state machine: a StateMachine maps each state key to one StateLogic object.
 * SwitchToState notifies listeners, exits the current logic, then enters the logic registered for
 * the new key. Subclasses register their logics in OnSetupStates through AddState, which hands
 * each logic a typed reference back to the machine. Init must be called before Update so that
 * states exist and one is entered. Each logic tracks the time and update count since it was last
 * entered, and both are reset on every entry.
 */
using System.Collections.Generic;
using Assets.Scripts.Game.Battle.Logic;
using Assets.Scripts.Utils.Log;

namespace Assets.Scripts.Utils.State
{
    public abstract class StateLogic<TState, TStateLogic, TStateMachine>
	    where TStateLogic : StateLogic<TState, TStateLogic, TStateMachine>
    	where TStateMachine : IStateMachine<TState, TStateLogic, TStateMachine>
    {
		protected TStateMachine stateMachine;

	    /// <summary>
	    /// Called from AddState before the logic is stored, so subclasses can reach the owning
	    /// machine through stateMachine.
	    /// </summary>
	    internal void Setup(TStateMachine stateMachine)
	    {
		    this.stateMachine = stateMachine;
	    }

        protected float stateTime;
        public float StateTime { get { return stateTime; } }

        /// <summary>
        /// Counts Update calls since the last EnterState.
        /// </summary>
        protected int stateUpdatesCount;

        public void EnterState()
        {
            stateTime = 0;
            stateUpdatesCount = 0;
            OnEnterState();
        }

        protected virtual void OnEnterState()
        {
        
        }

        public void ExitState()
        {
            OnExitState();
        }

        protected virtual void OnExitState()
        {
        
        }

        public void Update(float deltaTime)
        {
            stateTime += deltaTime;
            stateUpdatesCount++;
            OnUpdateState(deltaTime);
        }

        protected virtual void OnUpdateState(float deltaTime)
        {
        
        }
    }

    public abstract class StateMachine<TState, TStateLogic, TS> :IStateMachine<TState, TStateLogic, TS>
		where TStateLogic : StateLogic<TState, TStateLogic, TS>
        where TS : StateMachine<TState, TStateLogic, TS>
	{
		private readonly Dictionary<TState, TStateLogic> stateLogics = new Dictionary<TState, TStateLogic>();
		private readonly List<StateChangeListener<TState>> _listeners = new List<StateChangeListener<TState>>();
	    private TState state;
        private TStateLogic stateLogic;

	    protected abstract TState GetDefaultState();
        protected abstract void OnSetupStates();

        public TState State { get { return state; } }
        public TStateLogic StateLogic { get { return stateLogic; } }
        public float StateTime { get { return stateLogic.StateTime; } }

        public void Init(TState firstState)
        {
            OnInit();
            OnSetupStates();
            // States are set up before the first switch, so the first state's logic already exists
            // when it is entered.
            SwitchToState(firstState);
        }

        protected virtual void OnInit() { }

        public void AddListener(StateChangeListener<TState> listener)
        {
            _listeners.Add(listener);
        }

        public void RemoveListener(StateChangeListener<TState> listener)
        {
            _listeners.Remove(listener);
        }

        protected void AddState<T>(TState state) where T : TStateLogic, new()
        {
            var logic = new T();
            logic.Setup((TS)this);
            // Dictionary.Add throws if the same state key is registered twice.
            stateLogics.Add(state, logic);
        }

        protected void AddState(TState state, TStateLogic stateLogic)
        {
            stateLogic.Setup((TS)this);
            stateLogics.Add(state, stateLogic);
        }

        public void SwitchToState(TState newState)
        {
            // Listeners hear of the change before the old logic exits, while State still returns
            // the old key.
            for (var index = 0; index < _listeners.Count; index++)
            {
                _listeners[index].OnStateChanged(newState);
            }

            if (stateLogic != null)
            {
                stateLogic.ExitState();
                stateLogic = null;
            }

            DLog.Info("Seteando estado " + newState);
            state = newState;
            TStateLogic logic;

            if (stateLogics.TryGetValue (newState, out logic))
            {
                stateLogic = logic;
            }
            else
            {
                // An unregistered key still becomes State but has no logic attached, so Update
                // does nothing until a registered state is entered.
                DLog.Error("Missing GameStateLogic for State " + newState);
                stateLogic = null;
            }

            if(stateLogic != null)
            {
                stateLogic.EnterState();
            }
        }

        public void Update(float deltaTime)
        {
            if(stateLogic != null)
            {
                stateLogic.Update(deltaTime);
            }
        }
    }
}
