/*
 * Empty flag component marking an entity as a building.
 */
using Entitas;
using Entitas.CodeGenerator.Api;

namespace Assets.Scripts.Game.Unit
{
    [Game]
    public sealed class BuildingComponent : IComponent
    {
    }
}
