// Stand-in for the Unity engine (UnityEngine): the field copy Instantiate makes. Like Unity's
// serializer it copies public and [SerializeField] fields, deep-copies [Serializable] classes,
// arrays and lists, and points references inside the copied hierarchy at their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>A value that copies itself with its references remapped (UnityEvent's listeners).</summary>
    internal interface IRemappable
    {
        object CloneRemapped(Dictionary<Object, Object> map);
    }

    internal static class FieldCopier
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (var field in t.GetFields(Flags))
                {
                    if (!IsSerialized(field)) continue;
                    if (!TryClone(field.GetValue(from), map, depth, out object value)) continue;
                    field.SetValue(to, value);
                }
            }
        }

        public static bool IsSerialized(FieldInfo field) =>
            !field.IsInitOnly && !field.IsLiteral && !field.IsDefined(typeof(NonSerializedAttribute), false) &&
            (field.IsPublic || field.IsDefined(typeof(SerializeField), true)) &&
            !typeof(Delegate).IsAssignableFrom(field.FieldType);

        private static bool IsSerializableClass(Type type) =>
            type.IsDefined(typeof(SerializableAttribute), false) && !(type.Namespace ?? "").StartsWith("System");

        private static bool TryClone(object value, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = value;
            if (value == null || depth > 10) return value == null;
            Type type = value.GetType();
            if (value is Object obj)
            {
                result = map.TryGetValue(obj, out var mapped) ? mapped : obj;
                return true;
            }
            if (type.IsPrimitive || type.IsEnum || value is string || value is decimal) return true;
            if (value is IRemappable remappable)
            {
                result = remappable.CloneRemapped(map);
                return true;
            }
            if (type.IsArray)
            {
                var source = (Array)value;
                var copy = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                    if (TryClone(source.GetValue(i), map, depth + 1, out object element))
                        copy.SetValue(element, i);
                result = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value)
                    copy.Add(TryClone(item, map, depth + 1, out object element) ? element : null);
                result = copy;
                return true;
            }
            if (type.IsValueType && (type.Namespace == "UnityEngine" || !IsSerializableClass(type))) return true;
            if (!IsSerializableClass(type)) return false;
            object instance = Activator.CreateInstance(type, true);
            CopyFields(value, instance, map, depth + 1);
            result = instance;
            return true;
        }
    }
}
