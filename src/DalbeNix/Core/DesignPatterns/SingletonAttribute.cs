/*
 * Carries per-class settings as an attribute. The constructor turns a bool into the
 * DontDestroyOnLoad mode, takes an enum value for each of the other three settings, and stores all
 * four in private fields. Read-only properties give them back unchanged, so the settings are fixed
 * once the attribute is built.
 */
using System;
using UnityEngine;

namespace DalbeNix.Core.DesignPatterns
{
    /// <summary>
    /// Only classes can carry this, and only once each.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SingletonAttribute : Attribute
    {
        public enum DontDestroyOnLoadMode
        {
            Enable,
            Disable
        }
        
        public enum MultipleInstanceMode
        {
            Replace,
            Ignore,
        }
        
        public enum AutoCreateMode
        {
            Enable,
            Disable,
        }
        
        public enum DestroyMode
        {
            Component,
            GameObject,
        }
        
        /// <summary>
        /// Each property reads its enum's first member unless a field is assigned, because enum
        /// fields default to zero.
        /// </summary>
        private DontDestroyOnLoadMode dontDestroyOnLoad;
        private MultipleInstanceMode multipleInstance;
        private AutoCreateMode autoCreate;
        private DestroyMode destroy;

        /// <summary>
        /// With no arguments the settings are Enable, Replace, Enable and Component;
        /// [Singleton(false)] changes only DontDestroyOnLoad, to Disable.
        /// </summary>
        public SingletonAttribute(bool _dontDestroyOnLoad = true,
            MultipleInstanceMode _multipleInstance = MultipleInstanceMode.Replace,
            AutoCreateMode _autoCreate = AutoCreateMode.Enable,
            DestroyMode _destroy = DestroyMode.Component)
        {
            // The bool becomes an enum here, so readers get DontDestroyOnLoad as a mode, not a
            // bool.
            dontDestroyOnLoad = _dontDestroyOnLoad ? DontDestroyOnLoadMode.Enable : DontDestroyOnLoadMode.Disable;
            multipleInstance = _multipleInstance;
            autoCreate = _autoCreate;
            destroy = _destroy;
        }

        public DontDestroyOnLoadMode DontDestroyOnLoad => dontDestroyOnLoad;
        public MultipleInstanceMode MultipleInstance => multipleInstance;
        public AutoCreateMode AutoCreate => autoCreate;
        public DestroyMode Destroy => destroy;
    }
}
