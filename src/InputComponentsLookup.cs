/*
 * Index, name and type tables for the four Input context components; position N in each array
 * matches constant N, and TotalComponents is 4.
 */
#pragma warning disable 1591
public static class InputComponentsLookup {

    /// <summary>
    /// Shares DestroyingComponent with the Game context, where its index is 53.
    /// </summary>
    public const int Destroying = 0;
    public const int LaneHover = 1;
    public const int LaneHoverExit = 2;
    public const int LaneSelected = 3;

    public const int TotalComponents = 4;

    public static readonly string[] componentNames = {
        "Destroying",
        "LaneHover",
        "LaneHoverExit",
        "LaneSelected"
    };

    public static readonly System.Type[] componentTypes = {
        typeof(Game.Destroy.DestroyingComponent),
        typeof(Game.Input.LaneHoverComponent),
        typeof(Game.Input.LaneHoverExitComponent),
        typeof(Game.Input.LaneSelectedComponent)
    };
}
#pragma warning restore 1591
