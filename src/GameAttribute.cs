/*
 * Attribute that tags classes with the context name "Game" by passing it to ContextAttribute.
 */
#pragma warning disable 1591
public sealed class GameAttribute : Entitas.CodeGenerator.Api.ContextAttribute {

    public GameAttribute() : base("Game") {
    }
}
#pragma warning restore 1591
