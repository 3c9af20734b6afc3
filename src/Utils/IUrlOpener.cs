/*
 * Single-method contract for opening a URL passed as a string.
 */
namespace Utils
{
    public interface IUrlOpener
    {
        void OpenUrl(string url);
    }
}
