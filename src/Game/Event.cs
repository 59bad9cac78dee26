using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Game-wide messages: the method of that name is called on every active behaviour that has
    /// one, with the value when it takes one. A message nobody answers is dropped.
    /// </summary>
    public static class Event
    {
        public static void SendMessage(string _name)
        {
            Send(_name, new object[0]);
        }

        public static void SendMessage(string _name, object _value)
        {
            Send(_name, new[] { _value });
        }

        private static void Send(string _name, object[] _args)
        {
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                MethodInfo method = behaviour.GetType()
                    .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == _name && m.GetParameters().Length == _args.Length);

                method?.Invoke(behaviour, _args);
            }
        }
    }
}
