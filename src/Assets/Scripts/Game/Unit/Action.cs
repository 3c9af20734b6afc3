/*
 * Unit activity states, with fighting a tower kept apart from Fight.
 */
namespace Assets.Scripts.Game.Unit
{
    public enum Action
    {
        Walk,
        Idle,
        Fight,
        FightTower,
        Dead
    }
}
