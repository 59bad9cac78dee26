// Stand-in for the Unity engine (UnityEngine): the player loop. It wakes components as Unity does
// (Awake and OnEnable when active, Start before the first update), sends the messages by name,
// runs each frame's phases and destroys objects at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal enum LoopPhase
    {
        Fixed,
        Update,
        Late,
        Reset
    }

    internal static class PlayerLoop
    {
        private static readonly List<Component> live = new List<Component>();
        private static readonly List<List<Component>> deferred = new List<List<Component>>();
        private static readonly List<(Object target, double time)> destroyQueue = new List<(Object, double)>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
        private static readonly Dictionary<LoopPhase, List<Action>> hooks = new Dictionary<LoopPhase, List<Action>>();

        /// <summary>True while EngineHost.Prefab builds an asset: new objects belong to no scene.</summary>
        internal static bool BuildingAsset;

        /// <summary>Outside packages (tweens, physics) join a phase of every frame, or the reset.</summary>
        internal static void AddHook(LoopPhase phase, Action action)
        {
            if (!hooks.TryGetValue(phase, out var list)) hooks[phase] = list = new List<Action>();
            list.Add(action);
        }

        private static void RunHooks(LoopPhase phase)
        {
            if (hooks.TryGetValue(phase, out var list))
                foreach (var action in list.ToArray()) action();
        }

        internal static void Register(Component component)
        {
            if (!component.gameObject.m_IsAsset) live.Add(component);
        }

        internal static void Replace(Component old, Component replacement)
        {
            int index = live.IndexOf(old);
            if (index >= 0) live[index] = replacement;
        }

        internal static void OnComponentAdded(Component component)
        {
            Register(component);
            if (deferred.Count > 0) deferred[deferred.Count - 1].Add(component);
            else Wake(component);
        }

        /// <summary>Objects made until EndDefer wake together at its end, as a loaded scene does.</summary>
        internal static void BeginDefer() => deferred.Add(new List<Component>());

        internal static void EndDefer()
        {
            var list = deferred[deferred.Count - 1];
            deferred.RemoveAt(deferred.Count - 1);
            if (deferred.Count > 0) deferred[deferred.Count - 1].AddRange(list);
            else foreach (var component in list) Wake(component);
        }

        private static bool IsDeferred(Component component) => deferred.Any(list => list.Contains(component));

        private static void Wake(Component component)
        {
            if (component.m_Destroyed || !component.gameObject.activeInHierarchy) return;
            if (!component.m_Awoken)
            {
                component.m_Awoken = true;
                SendMessage(component, "Awake");
            }
            if (component is Behaviour behaviour && behaviour.m_Enabled && !component.m_EnabledCalled && !component.m_Destroyed && component.gameObject.activeInHierarchy)
            {
                component.m_EnabledCalled = true;
                SendMessage(component, "OnEnable");
            }
        }

        internal static void RefreshEnabled(Behaviour behaviour)
        {
            if (!behaviour.m_Awoken || !behaviour.gameObject.activeInHierarchy) return;
            if (behaviour.m_Enabled && !behaviour.m_EnabledCalled)
            {
                behaviour.m_EnabledCalled = true;
                SendMessage(behaviour, "OnEnable");
            }
            else if (!behaviour.m_Enabled && behaviour.m_EnabledCalled)
            {
                behaviour.m_EnabledCalled = false;
                SendMessage(behaviour, "OnDisable");
            }
        }

        internal static List<(GameObject go, bool active)> ActiveStates(GameObject root)
        {
            var states = new List<(GameObject, bool)>();
            void Walk(GameObject go)
            {
                states.Add((go, go.activeInHierarchy));
                foreach (var child in go.transform.m_Children) Walk(child.gameObject);
            }
            Walk(root);
            return states;
        }

        internal static void ApplyActiveChanges(List<(GameObject go, bool active)> before)
        {
            foreach (var (go, wasActive) in before)
            {
                if (go.m_Destroyed || go.activeInHierarchy == wasActive) continue;
                foreach (var component in go.m_Components.ToArray())
                {
                    if (go.activeInHierarchy)
                    {
                        if (component.m_Awoken || !IsDeferred(component)) Wake(component);
                    }
                    else
                    {
                        if (component.m_EnabledCalled)
                        {
                            component.m_EnabledCalled = false;
                            SendMessage(component, "OnDisable");
                        }
                        if (component is MonoBehaviour mono) Coroutines.StopAll(mono);
                    }
                }
            }
        }

        /// <summary>Calls the named method of the object, private or inherited, as Unity's messages do.</summary>
        internal static object SendMessage(object target, string message, params object[] args)
        {
            var method = FindMessage(target.GetType(), message, args.Length);
            if (method == null) return null;
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        private static MethodInfo FindMessage(Type type, string message, int argCount)
        {
            if (messages.TryGetValue((type, message, argCount), out var cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                var candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == message && !m.IsGenericMethodDefinition).ToList();
                found = candidates.FirstOrDefault(m => m.GetParameters().Length == argCount)
                        ?? candidates.FirstOrDefault(m => m.GetParameters().Length == 0);
            }
            messages[(type, message, argCount)] = found;
            return found;
        }

        /// <summary>Sends a message to every live component of active objects (OnApplicationFocus).</summary>
        internal static void Broadcast(string message, params object[] args)
        {
            foreach (var component in live.ToArray())
                if (IsRunning(component) && component.m_Awoken)
                    SendMessage(component, message, args);
        }

        private static bool IsRunning(Component component) =>
            !component.m_Destroyed && component.gameObject.activeInHierarchy && (!(component is Behaviour b) || b.m_Enabled);

        internal static void ScheduleDestroy(Object target, float delay) => destroyQueue.Add((target, Time.timeAsDouble + Math.Max(0f, delay)));

        internal static void DestroyNow(Object target)
        {
            if (target == null) return;
            switch (target)
            {
                case GameObject go:
                    var all = ActiveStates(go).Select(s => s.go).ToList();
                    foreach (var g in all)
                        foreach (var c in g.m_Components.ToArray())
                            if (c.m_EnabledCalled)
                            {
                                c.m_EnabledCalled = false;
                                SendMessage(c, "OnDisable");
                            }
                    foreach (var g in all)
                        foreach (var c in g.m_Components.ToArray())
                            if (c.m_Awoken && !c.m_Destroyed) SendMessage(c, "OnDestroy");
                    if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                    else SceneManager.RemoveRoot(go);
                    foreach (var g in all)
                    {
                        foreach (var c in g.m_Components)
                        {
                            if (c is MonoBehaviour mono) Coroutines.StopAll(mono);
                            c.m_Destroyed = true;
                            live.Remove(c);
                        }
                        g.m_Destroyed = true;
                    }
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    break;
                case Component component:
                    if (component.m_EnabledCalled)
                    {
                        component.m_EnabledCalled = false;
                        SendMessage(component, "OnDisable");
                    }
                    if (component.m_Awoken) SendMessage(component, "OnDestroy");
                    if (component is MonoBehaviour mb) Coroutines.StopAll(mb);
                    component.m_Destroyed = true;
                    component.gameObject.m_Components.Remove(component);
                    live.Remove(component);
                    break;
                case ScriptableObject asset:
                    SendMessage(asset, "OnDisable");
                    SendMessage(asset, "OnDestroy");
                    asset.m_Destroyed = true;
                    break;
                default:
                    target.m_Destroyed = true;
                    break;
            }
        }

        /// <summary>One frame: scene load, Start, fixed steps, Update, coroutines, LateUpdate, scene operations, destroys.</summary>
        internal static void Step(float unscaledDelta)
        {
            Time.BeginFrame(unscaledDelta);
            SceneManager.ProcessPendingLoad();
            RunStarts();

            int steps = 0;
            // This stub caps catch-up at 50 fixed steps per frame, whereas Unity limits catch-up
            // by time through Time.maximumDeltaTime rather than by a step count.
            while (Time.fixedDeltaTime > 0f && Time.NextFixedStepDue() && steps++ < 50)
            {
                Time.BeginFixedStep();
                Send("FixedUpdate");
                RunHooks(LoopPhase.Fixed);
                Coroutines.Tick(Coroutines.Phase.Fixed);
                Time.EndFixedStep();
                RunStarts();
            }

            Send("Update");
            Coroutines.Tick(Coroutines.Phase.Update);
            RunHooks(LoopPhase.Update);
            Send("LateUpdate");
            RunHooks(LoopPhase.Late);
            SceneManager.TickOperations();
            Coroutines.Tick(Coroutines.Phase.EndOfFrame);
            ProcessDestroyQueue();
            Input.EndFrame();
        }

        private static void RunStarts()
        {
            foreach (var component in live.ToArray())
            {
                if (component.m_Started || !component.m_Awoken || !IsRunning(component)) continue;
                component.m_Started = true;
                if (SendMessage(component, "Start") is IEnumerator routine && component is MonoBehaviour mono)
                    mono.StartCoroutine(routine);
            }
        }

        private static void Send(string message)
        {
            foreach (var component in live.ToArray())
                if (component.m_Started && IsRunning(component) && FindMessage(component.GetType(), message, 0) != null)
                    SendMessage(component, message);
        }

        internal static void ProcessDestroyQueue()
        {
            var due = destroyQueue.Where(e => e.time <= Time.timeAsDouble + 1e-9).ToList();
            foreach (var entry in due)
            {
                destroyQueue.Remove(entry);
                DestroyNow(entry.target);
            }
        }

        /// <summary>Destroys everything and forgets all state, for a fresh start.</summary>
        internal static void Reset()
        {
            foreach (var go in SceneManager.AllLiveGameObjects().Where(g => g.transform.parent == null))
                DestroyNow(go);
            live.Clear();
            deferred.Clear();
            destroyQueue.Clear();
            BuildingAsset = false;
            Coroutines.Clear();
            RunHooks(LoopPhase.Reset);
        }
    }
}
