/*
 * Reads a version label from a Resources text asset named VersionName when constructed, using "no
 * version" if the asset is absent. Save writes a label to the matching .txt file under
 * Assets/Resources.
 */
using System.IO;
using UnityEngine;

namespace Garvotor
{
    public class VersionName
    {
        private const string name = "VersionName";
        private const string ext = ".txt";
        private const string path = "Assets/Resources/";

        /// <summary>
        /// The constructor always overwrites this initial value, so "NoVersion" is never returned.
        /// </summary>
        private string versionName = "NoVersion";

        public VersionName()
        {
            TextAsset asset = Resources.Load<TextAsset>(name);

            versionName = asset == null ? "no version" : asset.text;
        }

        static public string Path
        {
            // Swaps forward slashes for the platform separator, so the file path built in Save
            // suits the host OS.
            get { return path.Replace('/', System.IO.Path.DirectorySeparatorChar); }
        }

        public string Get
        {
            get { return versionName; }
        }

        public static void Save(string vname)
        {
            string file = Path + name + ext;
            File.WriteAllText(file, vname);
        }
    }
}
