/*
 * Array ForEach extension and a list Shuffle helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Utils
{
    public static class Collections
    {
        public static void ForEach<T>(this T[] array, Action<T> action)
        {
            foreach (var obj in array)
            {
                action(obj);
            }
        }

        public static List<T> Shuffle<T>(List<T> list)
        {
            // Orders by a new random GUID per element and returns a shuffled copy, leaving the
            // input list unchanged.
            return list.OrderBy(a => Guid.NewGuid()).ToList();
        }
    }
}
