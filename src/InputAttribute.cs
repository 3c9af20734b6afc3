/*
 * Attribute that tags classes with the context name "Input" via ContextAttribute.
 */
#pragma warning disable 1591
public sealed class InputAttribute : Entitas.CodeGenerator.Api.ContextAttribute {

    public InputAttribute() : base("Input") {
    }
}
#pragma warning restore 1591
