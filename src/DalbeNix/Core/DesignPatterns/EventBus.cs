/*
 * Gives each event type one shared instance, created on first request and reused afterwards. A
 * caller asks EventBus.Get for a type derived from BaseEventBusAction, such as a subclass of
 * EventBusAction or EventBusAction<T>. The static hub looks that type up in its dictionary, builds
 * one through the parameterless constructor if it is absent, and returns it. Listeners then attach
 * delegates to that instance, and Invoke calls the attached delegates in the order they were
 * added.
 */
using System;
using System.Collections.Generic;
using DalbeNix.Core.DesignPatterns.Helpers;

namespace DalbeNix.Core.DesignPatterns
{
    public static class EventBus
    {
        /// <summary>
        /// Static, so every caller of Get in the process shares one registry and therefore one
        /// instance per action type.
        /// </summary>
        private static readonly EventBusHub eventBusHub = new EventBusHub();

        public static EventBusActionType Get<EventBusActionType>() 
            where EventBusActionType : BaseEventBusAction, new()
        {
            return eventBusHub.Get<EventBusActionType>();
        }

        public class EventBusHub
        {
            private Dictionary<Type, BaseEventBusAction> eventBusActions = new Dictionary<Type, BaseEventBusAction>();

            public EventBusActionType Get<EventBusActionType>() 
                where EventBusActionType : BaseEventBusAction, new()
            {
                // Binding only when the type is absent means the first Get creates the instance
                // and later calls for the same type return that same object, so listeners added by
                // one caller are reached by another's Invoke.
                if (!eventBusActions.ContainsKey(typeof(EventBusActionType)))
                {
                    Bind(typeof(EventBusActionType));
                }

                // The as cast succeeds here because the entry was stored under this exact type.
                return eventBusActions[typeof(EventBusActionType)] as EventBusActionType;
            }

            private BaseEventBusAction Bind(Type eventBusActionType)
            {
                if (eventBusActions.ContainsKey(eventBusActionType))
                {
                    return null;
                }

                // Activator needs a public parameterless constructor, which the new() constraint
                // on Get guarantees for the types that reach this path.
                var eventBusAction = (BaseEventBusAction)Activator.CreateInstance(eventBusActionType);
                eventBusActions.Add(eventBusActionType, eventBusAction);
                return eventBusAction;
            }
            
            private BaseEventBusAction Bind<T>() where T : BaseEventBusAction, new()
            {
                if (!eventBusActions.ContainsKey(typeof(T)))
                {
                    eventBusActions.Add(typeof(T), new T());
                }

                return eventBusActions[typeof(T)];
            }
        }

        public abstract class EventBusAction : BaseEventBusAction
        {
            private Action callback;

            public void AddListener(Action handler)
            {
                // Adding the same handler twice makes it run twice per Invoke, and RemoveListener
                // takes away one occurrence at a time, the last one added.
                callback += handler;
            }

            public void RemoveListener(Action handler)
            {
                callback -= handler;
            }

            public void RemoveAllListener()
            {
                callback = null;
            }

            public void Invoke()
            {
                // The null-conditional call makes Invoke do nothing when there are no listeners,
                // including after RemoveAllListener.
                callback?.Invoke();
            }
        }

        public abstract class EventBusAction<T> : BaseEventBusAction
        {
            private Action<T> callback;

            public void AddListener(Action<T> handler)
            {
                callback += handler;
            }

            public void RemoveListener(Action<T> handler)
            {
                callback -= handler;
            }

            public void RemoveAllListener()
            {
                callback = null;
            }

            public void Invoke(T arg1)
            {
                callback?.Invoke(arg1);
            }
        }
    }
}
