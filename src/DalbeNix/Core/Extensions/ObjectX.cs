/*
 * Destroys a Unity object with Destroy in play mode, or with DestroyImmediate outside play mode or
 * when forced, and returns null so a caller can clear its reference in the same assignment.
 */
using UnityEngine;

namespace DalbeNix.Core.Extensions
{
    public static class ObjectX
    {
        public static T SafeDestroy<T>(
            T obj,
            bool forceImmediate = false
        ) where T : Object
        {
            if(obj is null) return null;

            if (Application.isPlaying) {
                if (forceImmediate) {
                    Object.DestroyImmediate(obj);
                }
                else {
                    Object.Destroy(obj);
                }
            }
            else {
                Object.DestroyImmediate(obj);
            }
            
            return null;
        }
    }

}
