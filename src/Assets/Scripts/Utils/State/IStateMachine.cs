using Assets.Scripts.Game.Battle.Logic;

namespace Assets.Scripts.Utils.State
{
    /// <summary>
    /// A state machine that tells its listeners when its state changes.
    /// </summary>
    public interface IStateMachine<TState, TStateLogic, TStateMachine>
    {
        void AddListener(StateChangeListener<TState> listener);

        void RemoveListener(StateChangeListener<TState> listener);
    }
}
