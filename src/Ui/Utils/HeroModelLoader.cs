/*
 * Points ModelLoader at the hero folder, so model names resolve under Characters/Heroes/.
 */
namespace Ui.Utils
{
    public class HeroModelLoader : ModelLoader
    {
        private const string HeroesDirectory = "Characters/Heroes/";

        protected override string GetBaseDirectory()
        {
            return HeroesDirectory;
        }
    }
}
