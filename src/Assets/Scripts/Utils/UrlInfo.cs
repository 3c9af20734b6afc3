/*
 * Serializable holder for one url string.
 */
namespace Assets.Scripts.Utils
{
    [System.Serializable]
    public class UrlInfo
    {
        public string url;
    }
}
