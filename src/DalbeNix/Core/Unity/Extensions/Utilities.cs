using UnityEngine;

namespace DalbeNix.Core.Unity.Extensions
{
    public static class Utilities
    {
        /// <summary>
        /// Back to the parent's origin: no offset, no rotation, unit scale.
        /// </summary>
        public static void ResetTransform(Transform _transform)
        {
            _transform.localPosition = Vector3.zero;
            _transform.localRotation = Quaternion.identity;
            _transform.localScale = Vector3.one;
        }
    }
}
