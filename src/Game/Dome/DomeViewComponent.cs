/*
 * Holds the dome's view so systems can reach the Unity object.
 */
using Entitas;

namespace Game.Dome
{
    [Game]
    public class DomeViewComponent : IComponent
    {
        public IDomeView View;
    }
}
