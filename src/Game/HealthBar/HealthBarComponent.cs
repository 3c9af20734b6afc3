/*
 * Links an entity to its health bar view and to the pool path the view came from.
 */
using Assets.Scripts.Ui.Widgets;

namespace Game.HealthBar
{
    [Game]
    public sealed class HealthBarComponent : Entitas.IComponent
    {
        public IHealthBarView HealthBarView;
        public string Name;
    }
}
