/*
 * Points ModelLoader at the portrait folder, so unit names resolve under Characters/Portraits/.
 */
namespace Ui.Utils
{
    public class UnitModelLoader : ModelLoader
    {
        private const string UnitsDirectory = "Characters/Portraits/";

        protected override string GetBaseDirectory()
        {
            return UnitsDirectory;
        }
    }
}
