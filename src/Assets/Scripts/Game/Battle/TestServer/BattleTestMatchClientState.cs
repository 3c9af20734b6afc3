/*
 * States of a test-server client, from waiting for login through battle setup to playing.
 */
namespace Assets.Scripts.Game.Battle.TestServer
{
    public enum BattleTestMatchClientState
    {
        WaitingLogin,
        InvalidLogin,
        WaitingFindBattle,
        WaitingStartBattle,
        Playing
    }
}
