/*
 * Entitas context for InputEntity, sized and labelled from InputComponentsLookup, with creation
 * index starting at 0.
 */
#pragma warning disable 1591
public sealed class InputContext : Entitas.Context<InputEntity> {
    public InputContext() : base(InputComponentsLookup.TotalComponents, 0, new Entitas.ContextInfo("Input", InputComponentsLookup.componentNames, InputComponentsLookup.componentTypes)) {
    }
}
#pragma warning restore 1591
