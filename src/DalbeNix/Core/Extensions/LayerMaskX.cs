/*
 * Tests whether a layer index's bit is set in a LayerMask by checking that ORing the bit in leaves
 * the mask unchanged.
 */
using UnityEngine;

namespace DalbeNix.Core.Extensions
{
    public static class LayerMaskX
    {
        public static bool Contains(this LayerMask layerMask, int layer)
        {
            return layerMask == (layerMask | (1 << layer));
        }
    }

}
