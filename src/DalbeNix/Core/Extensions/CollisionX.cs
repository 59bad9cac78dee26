/*
 * Extension methods that reduce a collision's contact points to one averaged normal or one
 * averaged point.
 */
using System.Linq;
using UnityEngine;

namespace DalbeNix.Core.Extensions
{
    public static class CollisionX
    {
        public static Vector3 GetAverageNormal(this Collision collision)
        {
            Vector3 averageNormal = Vector3.zero;

            // Sums the contact normals and then normalizes the sum, so opposing normals can cancel
            // out, and with no contacts the zero vector stays zero.
            for (int i = 0; i < collision.contactCount; i++) 
            {
                averageNormal += collision.GetContact(i).normal;
            }

            return averageNormal.normalized;
        }

        public static Vector3 GetAverageCenter(this Collision collision)
        {
            // Averages each axis separately over the contacts array.
            var averageCenter = new Vector3(
                        collision.contacts.Average(t => t.point.x),
                        collision.contacts.Average(t => t.point.y),
                        collision.contacts.Average(t => t.point.z)
                    );

            return averageCenter;
        }
    }
}
