// Stand-in for the Unity engine (UnityEngine): coroutines and what they can wait for (null or a
// number for a frame, WaitForSeconds on scaled time, nested routines, other coroutines, async
// operations, custom instructions and the end of the frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>Waited on each frame until keepWaiting turns false.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal int m_ResumeFrame;
        internal double m_ResumeTime;
        internal bool m_Done;
    }

    internal static class Coroutines
    {
        internal enum Phase
        {
            Fixed,
            Update,
            EndOfFrame
        }

        private static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { m_Owner = owner, m_Routine = routine };
            coroutine.m_Stack.Push(routine);
            running.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void Stop(Coroutine coroutine) => Finish(coroutine);

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var coroutine in running.Where(c => ReferenceEquals(c.m_Owner, owner)).ToList())
                Finish(coroutine);
        }

        internal static void Clear()
        {
            foreach (var coroutine in running) coroutine.m_Done = true;
            running.Clear();
        }

        private static void Finish(Coroutine coroutine)
        {
            coroutine.m_Done = true;
            running.Remove(coroutine);
        }

        /// <summary>Runs the routine until it waits for something or ends; nested routines run inline.</summary>
        private static void Advance(Coroutine coroutine)
        {
            while (!coroutine.m_Done)
            {
                var top = coroutine.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(coroutine);
                    return;
                }
                if (coroutine.m_Done) return;
                if (!moved)
                {
                    coroutine.m_Stack.Pop();
                    if (coroutine.m_Stack.Count == 0)
                    {
                        Finish(coroutine);
                        return;
                    }
                    continue;
                }
                object wait = top.Current;
                if (wait is IEnumerator nested)
                {
                    coroutine.m_Stack.Push(nested);
                    continue;
                }
                coroutine.m_Wait = wait;
                coroutine.m_ResumeFrame = Time.frameCount + 1;
                coroutine.m_ResumeTime = wait switch
                {
                    WaitForSeconds seconds => Time.timeAsDouble + seconds.m_Seconds,
                    _ => 0
                };
                return;
            }
        }

        private static bool Ready(Coroutine coroutine, Phase phase)
        {
            switch (coroutine.m_Wait)
            {
                case WaitForEndOfFrame _:
                    return phase == Phase.EndOfFrame;
                case WaitForSeconds _:
                    return phase == Phase.Update && Time.timeAsDouble + 1e-9 >= coroutine.m_ResumeTime;
                case Coroutine other:
                    return phase == Phase.Update && other.m_Done;
                case AsyncOperation operation:
                    return phase == Phase.Update && operation.isDone;
                default:
                    return phase == Phase.Update && Time.frameCount >= coroutine.m_ResumeFrame;
            }
        }

        internal static void Tick(Phase phase)
        {
            foreach (var coroutine in running.ToArray())
            {
                if (coroutine.m_Done || !Ready(coroutine, phase)) continue;
                Advance(coroutine);
            }
        }
    }
}
