/*
 * Links an entity to its TeamMaterials so that its side's material can be chosen.
 */
namespace Game.Team
{
    [Game]
    public sealed class TeamMaterialsComponent : Entitas.IComponent
    {
        public TeamMaterials Materials;
    }
}
