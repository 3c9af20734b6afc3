/*
 * Loads, clones, or loads and then clones Unity objects from Resources paths.
 */
using Assets.Scripts.Utils.Log;
using UnityEngine;

namespace Utils
{
    public static class Assets
    {
        public static T GetAsset<T>(string assetName) where T : Object
        {
            var obj = Resources.Load<T>(assetName);
            
            // An absent asset only logs a warning, and the null result is returned to the caller.
            if (obj == null)
            {
                DLog.Warning("Couldn't find asset " + assetName);
            }

            return obj;
        }

        public static T Clone<T>(T obj) where T : Object
        {
            return Object.Instantiate<T>(obj);
        }

        public static T Instantiate<T>(string assetName) where T : Object
        {
            T obj = GetAsset<T>(assetName);

            return Clone<T>(obj);
        }
    }
}
