/*
 * Listener called through onBattleEnd, registered via IBattleStateMachine.AddBattleEndListener.
 */
namespace Assets.Scripts.Game.Battle.Logic
{
    public interface OnBattleEnd
    {
        void onBattleEnd();
    }
}
