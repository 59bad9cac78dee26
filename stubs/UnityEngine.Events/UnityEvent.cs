// Stand-in for the Unity engine (UnityEngine.Events): events with listeners. A copy made by
// Instantiate keeps the listeners, pointed at the copied objects, as Unity's persistent ones are.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase : IRemappable
    {
        [NonSerialized] protected List<Delegate> listeners = new List<Delegate>();

        public void RemoveAllListeners() => listeners.Clear();

        protected void Add(Delegate call) => listeners.Add(call);

        protected IEnumerable<T> Calls<T>() where T : Delegate => listeners.ToArray().Cast<T>();

        object IRemappable.CloneRemapped(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            // Unity drops listeners added with AddListener when an object is instantiated; this
            // stub keeps them, retargeted through the map, and keeps the original target when it
            // has no entry.
            copy.listeners = listeners.Select(l =>
                l.Target is Object target && map.TryGetValue(target, out var mapped)
                    ? Delegate.CreateDelegate(l.GetType(), mapped, l.Method)
                    : l).ToList();
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void Invoke()
        {
            foreach (var call in Calls<UnityAction>()) call();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void Invoke(T0 arg0)
        {
            foreach (var call in Calls<UnityAction<T0>>()) call(arg0);
        }
    }
}
