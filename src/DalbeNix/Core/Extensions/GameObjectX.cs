/*
 * GameObject extensions to clone a component or get-or-add one, set layers down a hierarchy, and
 * find the component of a given type nearest a point.
 */
using System;
using UnityEngine;

namespace DalbeNix.Core.Extensions
{
    public static class GameObjectX
    {
        public static T CopyComponent<T>(this GameObject gameObject, T componentToCopy) where T : Component
        {
            Type type = componentToCopy.GetType();
            // Adds a component of the source's runtime type, so a subclass is cloned as itself,
            // and then copies its fields through CopyFieldsOf.
            var newComponent = gameObject.AddComponent(type) as T;
            
            return newComponent.CopyFieldsOf(componentToCopy);
        }
        
        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
        {
            return gameObject.TryGetComponent(out T component) ? component : gameObject.AddComponent<T>();
        }

        public static void SetLayer(this GameObject gameObject, int layer, bool recursively = false)
        {
            gameObject.layer = layer;
            if(recursively)
            {
                // Enumerating a Transform yields its direct children, and each recursive call
                // handles the next level down.
                foreach(Transform child in gameObject.transform)
                {
                    child.gameObject.SetLayer(layer, recursively);
                }
            }
        }

        public static T FindClosestObjectsOfType<T>(Vector3 center) where T : Component
        {
            // Scans all active objects of type T and returns null when there are none; because the
            // comparison is strict, equal distances keep the first one found.
            T[] objects = GameObject.FindObjectsOfType<T>();
            
            float minDistance = Mathf.Infinity;
            T closestObject = null;

            foreach (T candidate in objects)
            {
                float distance = Vector3.Distance(candidate.transform.position, center);

                if (distance < minDistance)
                {
                    minDistance = distance;
                    closestObject = candidate;
                }
            }

            return closestObject;
        }
    }
}
