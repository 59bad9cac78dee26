/*
 * Extension helpers that copy a vector with one component replaced, or move components between
 * Vector2 and Vector3 in a chosen order. They also interpolate within, and pick randomly from, a
 * range stored as a Vector2. Each method returns a new struct and leaves its input unchanged.
 */
using UnityEngine;

namespace DalbeNix.Core.Extensions
{
    public static class VectorX
    {
        public static Vector3 WithX(this Vector3 _vector, float _x)
        {
            return new Vector3(_x, _vector.y, _vector.z);
        }
        
        public static Vector3 WithY(this Vector3 _vector, float _y)
        {
            return new Vector3(_vector.x, _y, _vector.z);
        }
        
        public static Vector3 WithZ(this Vector3 _vector, float _z)
        {
            return new Vector3(_vector.x, _vector.y, _z);
        }
        
        public static Vector2 ToVector2XY(this Vector3 _vector)
        {
            return new Vector2(_vector.x, _vector.y);
        }
        
        public static Vector2 ToVector2XZ(this Vector3 _vector)
        {
            return new Vector2(_vector.x, _vector.z);
        }
        
        public static Vector2 ToVector2YZ(this Vector3 _vector)
        {
            return new Vector2(_vector.y, _vector.z);
        }
        
        public static Vector2 WithX(this Vector2 _vector, float _x)
        {
            return new Vector2(_x, _vector.y);
        }
        
        public static Vector2 WithY(this Vector2 _vector, float _y)
        {
            return new Vector2(_vector.x, _y);
        }
        
        public static Vector3 ToVector3XY(this Vector2 _vector)
        {
            // The two-argument Vector3 constructor sets z to 0, so (2, 5) becomes (2, 5, 0).
            return new Vector3(_vector.x, _vector.y);
        }
        
        public static Vector3 ToVector3YX(this Vector2 _vector)
        {
            return new Vector3(_vector.y, _vector.x);
        }
        
        public static Vector3 ToVector3XZ(this Vector2 _vector)
        {
            // The XZ family puts the 2D vector on the ground plane with y at 0, so (2, 5) becomes
            // (2, 0, 5), and ZX swaps the components to give (5, 0, 2).
            return new Vector3(_vector.x, 0f, _vector.y);
        }
        
        public static Vector3 ToVector3ZX(this Vector2 _vector)
        {
            return new Vector3(_vector.y, 0f, _vector.x);
        }
        
        public static Vector3 ToVector3YZ(this Vector2 _vector)
        {
            return new Vector3(0f, _vector.x, _vector.y);
        }
        
        public static Vector3 ToVector3ZY(this Vector2 _vector)
        {
            return new Vector3(0f, _vector.y, _vector.x);
        }

        public static float Lerp(this Vector2 interval, float value)
        {
            // Treats x and y as the interval ends, and Mathf.Lerp clamps value to 0..1, so (10,
            // 20) with 0.25 gives 12.5 and with 2 gives 20.
            return Mathf.Lerp(interval.x, interval.y, value);
        }

        public static float RandomRange(Vector2 p_range)
        {
            return Random.Range(p_range.x, p_range.y);
        }
    }
}
