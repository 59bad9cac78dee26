using System;
using UnityEngine;

namespace DalbeNix.Core.DesignPatterns
{
    /// <summary>
    /// Class-only attribute that exposes a read-only Filename string through its property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SingletonScriptableObjectAttribute : System.Attribute
    {
        private string filename;
        public string Filename => filename;
    }
}
