/*
 * Forwards URL opening to Application.OpenURL behind the IUrlOpener interface.
 */
using UnityEngine;

namespace Utils
{
    public class ApplicationProxy : IUrlOpener
    {
        public void OpenUrl(string url)
        {
            Application.OpenURL(url);
        }
    }
}
