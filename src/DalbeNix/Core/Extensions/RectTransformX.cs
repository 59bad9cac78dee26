/*
 * Sets one edge inset of a RectTransform from its anchors, keeping the other component of the same
 * offset vector.
 */
using UnityEngine;

namespace DalbeNix.Core.Extensions
{
    public static class RectTransformX
    {
            public static void SetLeft(this RectTransform rt, float left)
            {
                rt.offsetMin = new Vector2(left, rt.offsetMin.y);
            }
     
            public static void SetRight(this RectTransform rt, float right)
            {
                // offsetMax grows outward, so right and top are negated: SetRight(10) stores -10,
                // which moves the edge 10 units in.
                rt.offsetMax = new Vector2(-right, rt.offsetMax.y);
            }
     
            public static void SetTop(this RectTransform rt, float top)
            {
                rt.offsetMax = new Vector2(rt.offsetMax.x, -top);
            }
     
            public static void SetBottom(this RectTransform rt, float bottom)
            {
                rt.offsetMin = new Vector2(rt.offsetMin.x, bottom);
            }
    }
}
