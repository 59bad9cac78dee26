using System;
using UnityEngine;

namespace DalbeNix.Core.DesignPatterns
{
    /// <summary>
    /// One instance per type, found in the scene or made on demand, as the type's
    /// <see cref="SingletonAttribute"/> says (its defaults when it has none).
    /// </summary>
    public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        private static T _instance;

        private static SingletonAttribute Settings =>
            (SingletonAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(SingletonAttribute)) ?? new SingletonAttribute();

        public static T Instance
        {
            get
            {
                // Unity's == treats a destroyed instance as null, so a destroyed one is looked up again.
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();

                    if (_instance == null && Settings.AutoCreate == SingletonAttribute.AutoCreateMode.Enable && !typeof(T).IsAbstract)
                    {
                        // Awake assigns the instance.
                        new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                }

                return _instance == null ? null : _instance;
            }
        }

        protected virtual void Awake()
        {
            var settings = Settings;

            if (_instance != null && _instance != this)
            {
                if (settings.MultipleInstance == SingletonAttribute.MultipleInstanceMode.Ignore)
                {
                    DestroyAsSettings(this, settings);
                    return;
                }

                DestroyAsSettings(_instance, settings);
            }

            _instance = (T)this;

            if (settings.DontDestroyOnLoad == SingletonAttribute.DontDestroyOnLoadMode.Enable)
            {
                DontDestroyOnLoad(gameObject);
            }
        }

        protected virtual void OnDestroy()
        {
            if (ReferenceEquals(_instance, this))
            {
                _instance = null;
            }
        }

        private static void DestroyAsSettings(Singleton<T> _singleton, SingletonAttribute _settings)
        {
            if (_settings.Destroy == SingletonAttribute.DestroyMode.GameObject)
                Destroy(_singleton.gameObject);
            else
                Destroy(_singleton);
        }
    }
}
