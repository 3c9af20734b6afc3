/*
 * Attaches TeamMaterials Unity components to game entities through the AddComponentSystem base,
 * storing each one as a TeamMaterials entity component.
 */
namespace Game.View.UnityComponents
{
    using Game.Team;
    using UnityEngine;
    
    
    public class AddTeamMaterialsSystem : AddComponentSystem<TeamMaterials>
    {
        
        public AddTeamMaterialsSystem(Contexts contexts) : 
                base(contexts)
        {
        }
        
        protected override void AddComponent(GameEntity entity, TeamMaterials component)
        {
            entity.AddTeamMaterials(component);
        }
    }
}
