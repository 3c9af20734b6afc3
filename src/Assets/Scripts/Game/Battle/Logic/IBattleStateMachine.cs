/*
 * A battle state machine over None, Finding, Playing and Ended, built on the generic IStateMachine
 * with BattleStateLogic. Its methods cover finding, starting, ending or cancelling a battle and
 * disconnecting. Listeners can register for battle end and for errors, and TrainingMode is a
 * settable flag.
 */
using Assets.Scripts.Game.Battle.Data;
using Assets.Scripts.Game.Battle.TestServer;
using Assets.Scripts.Utils.State;

namespace Assets.Scripts.Game.Battle.Logic
{
    public enum BattleState
    {
        None,
        Finding,
        Playing,
        Ended
    }

    public interface IBattleStateMachine : IStateMachine<BattleState, BattleStateLogic, BattleStateMachine>
    {
        void StartBattle(BattleInfoData battleInfo);

        void EndBattle();

        void CancelFindBattle();

        void FindBattle();

        void Disconnect();

        void AddBattleEndListener(OnBattleEnd listener);

        void AddOnErrorListener(IOnError listener);

        bool TrainingMode { set; get; }
    }
}
