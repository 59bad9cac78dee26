/*
 * Extension methods that show, hide or test camera culling layers; the layer-name overloads
 * convert the name through LayerMask.GetMask and call the bitmask versions.
 */
using UnityEngine;

namespace DalbeNix.Core.Extensions
{
    public static class CameraX 
    {
        public static void LayerCullingShow(this Camera cam, int layerMask)
        {
            cam.cullingMask |= layerMask;
        }

        public static void LayerCullingShow(this Camera cam, string layer)
        {
            LayerCullingShow(cam, LayerMask.GetMask(layer));
        }
        public static void LayerCullingHide(this Camera cam, int layerMask)
        {
            // Clears the given bits with AND NOT, leaving other layers as they were.
            cam.cullingMask &= ~layerMask;
        }
        public static void LayerCullingHide(this Camera cam, string layer)
        {
            LayerCullingHide(cam, LayerMask.GetMask(layer));
        }
        /// <summary>
        /// True when any bit overlaps, not only when all do: a mask of layers 0 and 1 passes if
        /// only layer 0 is shown.
        /// </summary>
        public static bool LayerCullingIncludes(this Camera cam, int layerMask)
        {
            return (cam.cullingMask & layerMask) != 0;
        }

        public static bool LayerCullingIncludes(this Camera cam, string layer)
        {
            return LayerCullingIncludes(cam, LayerMask.GetMask(layer));
        }
    }

}
