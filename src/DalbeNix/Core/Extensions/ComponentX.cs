/*
 * Uses reflection to copy every instance field, public and private, from one component onto
 * another of the same runtime type.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace DalbeNix.Core.Extensions
{
    public static class ComponentX
    {
        public static T CopyFieldsOf<T>(this Component comp, T other) where T : Component
        {
            Type t = comp.GetType();
            // Returns null instead of copying when the runtime types differ, even if both are
            // assignable to T.
            if (t != other.GetType()) return null; // типы должны совпадать
            
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            FieldInfo[] fields = t.GetFields(flags);

            foreach (FieldInfo fi in fields)  {
                fi.SetValue(comp, fi.GetValue(other));
            }

            return comp as T;
        }
    }
}
