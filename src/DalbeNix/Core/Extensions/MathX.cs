using UnityEngine;

namespace DalbeNix.Core.Extensions
{
    public static class MathX
    {
        // Check if value is within range
        public static bool Inside(this float value, float min, float max)
        {
            return value >= min && value <= max;
        }

        // Performs the Euclidean division and outputs the remainder
        public static int EuclidianDivision(int p, int d, out int r)
        {
            // Truncates toward zero, so negatives give a negative remainder: p=-7, d=2 gives q=-3,
            // r=-1.
            var q = p / d;
            r = p - (q * d);
            return q;
        }

        // Greatest common divisor
        public static int PGCD(int A, int B)
        {
            // Larger operand first. E.g. 12 and 18: 18%12=6, 12%6=0, result 6; (5,0) gives 5.
            int a = Mathf.Max(A, B);
            int b = Mathf.Min(A, B);
            while (b != 0)
            {
                int rest = a % b;
                a = b;
                b = rest;
            }
            return a;
        }

        // Converts value between two different ranges
        public static float Remap(float value, float iMin, float iMax, float fMin, float fMax)
        {
            // Unclamped. E.g. Remap(5, 0, 10, 100, 200) = 150.
            return (value - iMin) * (fMax - fMin) / (iMax - iMin) + fMin;
        }
    }
}
