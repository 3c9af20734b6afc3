/*
 * Generic listener told the new state value of type TState.
 */
namespace Assets.Scripts.Game.Battle.Logic
{
    public interface StateChangeListener<TState>
    {
        void OnStateChanged(TState state);
    }

}
