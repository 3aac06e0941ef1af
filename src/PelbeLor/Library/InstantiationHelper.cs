/*
 * Thin wrappers over Object.Instantiate. The generic form clones under a parent and returns the
 * clone's component T, which is null if the clone has none.
 */
using UnityEngine;

namespace PelbeLor.Library
{
    public static class InstantiationHelper
    {
        public static GameObject Instantiate(GameObject original)
        {
            return Object.Instantiate(original);
        }

        /// <summary>The clone's T.</summary>
        public static T Instantiate<T>(GameObject original, Transform parent, bool worldPositionStays)
        {
            return Object.Instantiate(original, parent, worldPositionStays).GetComponent<T>();
        }
    }
}
