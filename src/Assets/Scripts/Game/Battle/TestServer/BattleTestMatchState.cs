/*
 * Test-server match stages, from waiting for players through finish reporting to Ended.
 */
namespace Assets.Scripts.Game.Battle.TestServer
{
    public enum BattleTestMatchState
    {
        WaitingPlayers,
        WaitingStartBattle,
        Playing,
        WaitingFinishBattle,
        WaitingReportBattleFinished,
        Ended
    }
}
