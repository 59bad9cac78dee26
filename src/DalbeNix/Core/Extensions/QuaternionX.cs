using UnityEngine;

namespace DalbeNix.Core.Extensions
{
    public static class QuaternionX
    {
        // Check if is equal to another rotation
        public static bool IsEqualTo(this Quaternion _quaternion, Quaternion _other, float tolerance)
        {
            // Dot is 1 for identical unit rotations; q and -q are the same rotation but give -1,
            // so they compare unequal.
            return Quaternion.Dot(_quaternion, _other) >= 1f - tolerance;
        }

        public static Quaternion RandomQuaternion()
        {
            // Générer des composants aléatoires pour le quaternion
            float w = Random.Range(-1f, 1f);
            float x = Random.Range(-1f, 1f);
            float y = Random.Range(-1f, 1f);
            float z = Random.Range(-1f, 1f);

            // Normaliser le quaternion pour s'assurer qu'il représente une rotation valide
            Quaternion randomQuaternion =
                new Quaternion(x, y, z, w).normalized;

            return randomQuaternion;
        }
    }
}
