using UnityEngine;

namespace DalbeNix.Core.Unity.Extensions
{
    public static class GameObjectExtensions
    {
        /// <summary>
        /// Puts a newly made object under <paramref name="_parent"/> and returns its transform.
        /// </summary>
        public static Transform TransformOnNewGameObjectParent(this GameObject _gameObject, Transform _parent)
        {
            _gameObject.transform.SetParent(_parent, false);
            return _gameObject.transform;
        }

        /// <summary>
        /// Gives a newly made object a rect transform, puts it under <paramref name="_parent"/> and
        /// returns the rect transform.
        /// </summary>
        public static RectTransform RectTransformOnNewGameObjectParent(this GameObject _gameObject, Transform _parent)
        {
            var rectTransform = _gameObject.AddComponent<RectTransform>();
            rectTransform.SetParent(_parent, false);
            return rectTransform;
        }
    }
}
