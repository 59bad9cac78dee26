/*
 * Picks a random point whose axes lie between zero and the rect's width or height, with both ends
 * inclusive.
 */
using UnityEngine;

namespace DalbeNix.Core.Extensions
{
    public static class RectX
    {
        public static Vector2 GetRandomPosition(this Rect rect)
        {
            Vector2 pos = new Vector2();
            
            pos.x = Random.Range(0, rect.width);
            pos.y = Random.Range(0, rect.height);
            
            return pos;
        }
    }
}
