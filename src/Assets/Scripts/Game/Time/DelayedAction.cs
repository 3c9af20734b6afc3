/*
 * Callback run against the GameContext, as passed to IEntityFactory.CreateDelayedAction.
 */
namespace Assets.Scripts.Game.Time
{
    public delegate void DelayedAction(GameContext context);
}
