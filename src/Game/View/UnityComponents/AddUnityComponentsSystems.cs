/*
 * Groups the systems that copy Unity components onto game entities into one named feature, and
 * these systems run in the order they are added here.
 */
namespace Game.View.UnityComponents
{
    using Entitas;

    public sealed class AddUnityComponentsSystems : Feature
    {
        public AddUnityComponentsSystems(Contexts contexts) : base("Unity components system")
        {
            Add(new AddAnimatorSystem(contexts));
            Add(new AddUnitViewSystem(contexts));
            Add(new AddProjectileViewSystem(contexts));
            Add(new AddArenaViewSystem(contexts));
            Add(new AddRenderGroupSystem(contexts));
            Add(new AddTeamMaterialsSystem(contexts));
        }
    }
}
