/*
 * Battle protocol command codes, grouped by hundreds with None at 0; ServerInfo at 110 sits beside
 * the login pair at 100 and 101.
 */
namespace Assets.Scripts.Game.Battle.Command
{
    public enum BattleCommandType
    {
        None = 0,

        Login = 100,

        LoginResponse = 101,

        ServerInfo = 110,

        FindBattle = 200,

        StartBattle = 300,

        EndBattle = 400,

        Time = 500,

        PlayerEvent = 600,

        SimulationHash = 700,

        BattleFinished = 800
    }
}
