// Stand-in for the DOTween package (DG.Tweening): tweens that take a value from where it stands when
// they start (after their delay) to an end value, with an ease or a curve and loops. The player loop
// advances them in its update on scaled or unscaled time, or in its fixed step; a reset clears them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad
    }

    public enum LoopType
    {
        Restart
    }

    public enum RotateMode
    {
        WorldAxisAdd
    }

    public enum UpdateType
    {
        Normal,
        Fixed
    }

    public abstract class Tween
    {
        internal object m_Target;
        internal Func<Action<float>> m_Start;
        internal Action<float> m_Apply;
        internal float m_Duration, m_Delay, m_Elapsed;
        internal int m_Loops = 1;
        internal Ease m_Ease = Ease.OutQuad;
        internal AnimationCurve m_Curve;
        internal UpdateType m_UpdateType;
        internal bool m_Unscaled, m_Paused, m_Active = true;

        public bool IsPlaying() => m_Active && !m_Paused;
        public bool IsActive() => m_Active;
        public void Pause() => m_Paused = true;
        public void Play() => m_Paused = false;

        /// <summary>Stops the tween; with <paramref name="complete"/> it first jumps to its end.</summary>
        public void Kill(bool complete = false)
        {
            if (complete && m_Active) Advance(float.MaxValue);
            m_Active = false;
            DOTween.s_Tweens.Remove(this);
        }

        /// <summary>Waited on by a coroutine until the tween completes or is killed.</summary>
        public CustomYieldInstruction WaitForCompletion() => new WaitUntil(() => !m_Active);

        internal void Advance(float delta)
        {
            m_Elapsed += delta;
            if (m_Elapsed < m_Delay) return;
            m_Apply ??= m_Start();
            float time = m_Elapsed - m_Delay;
            bool done = time >= m_Duration * m_Loops;
            float t = done ? 1f : time % m_Duration / m_Duration;
            m_Apply(m_Curve != null ? m_Curve.Evaluate(t) : m_Ease == Ease.Linear ? t : t * (2f - t));
            if (done) Kill();
        }
    }

    public sealed class Tweener : Tween { }

    public static class DOTween
    {
        internal static readonly List<Tween> s_Tweens = new List<Tween>();

        static DOTween()
        {
            PlayerLoop.AddHook(LoopPhase.Update, () => Tick(false));
            PlayerLoop.AddHook(LoopPhase.Fixed, () => Tick(true));
            PlayerLoop.AddHook(LoopPhase.Reset, s_Tweens.Clear);
        }

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration) =>
            Add(null, duration, () =>
            {
                float from = getter();
                return t => setter(Mathf.LerpUnclamped(from, endValue, t));
            });

        /// <summary>Kills every tween of the target.</summary>
        public static void Kill(object target, bool complete = false)
        {
            foreach (var tween in s_Tweens.ToArray())
                if (ReferenceEquals(tween.m_Target, target)) tween.Kill(complete);
        }

        /// <summary><paramref name="start"/> reads the start value and returns what applies an eased progress.</summary>
        internal static Tweener Add(object target, float duration, Func<Action<float>> start)
        {
            var tween = new Tweener { m_Target = target, m_Duration = duration, m_Start = start };
            s_Tweens.Add(tween);
            return tween;
        }

        private static void Tick(bool fixedStep)
        {
            foreach (var tween in s_Tweens.ToArray())
                if (tween.m_Active && !tween.m_Paused && (tween.m_UpdateType == UpdateType.Fixed) == fixedStep)
                    tween.Advance(tween.m_Unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
        }
    }

    public static class DOVirtual
    {
        public static Tweener Float(float from, float to, float duration, Action<float> onVirtualUpdate) =>
            DOTween.To(() => from, onVirtualUpdate, to, duration);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.m_Ease = ease;
            tween.m_Curve = null;
            return tween;
        }

        public static T SetEase<T>(this T tween, AnimationCurve curve) where T : Tween
        {
            tween.m_Curve = curve;
            return tween;
        }

        public static T SetDelay<T>(this T tween, float delay) where T : Tween
        {
            tween.m_Delay = delay;
            return tween;
        }

        /// <summary>An independent update runs on unscaled time.</summary>
        public static T SetUpdate<T>(this T tween, bool isIndependentUpdate) where T : Tween
        {
            tween.m_Unscaled = isIndependentUpdate;
            return tween;
        }

        public static T SetUpdate<T>(this T tween, UpdateType updateType) where T : Tween
        {
            tween.m_UpdateType = updateType;
            return tween;
        }

        public static T SetLoops<T>(this T tween, int loops, LoopType loopType) where T : Tween
        {
            // In DOTween, -1 loops forever. Here -1 makes duration times loops negative, so the
            // first step past the delay applies the end value and kills the tween; loopType is
            // ignored.
            tween.m_Loops = loops;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            DOTween.Add(target, duration, () =>
            {
                float from = target.alpha;
                return t => target.alpha = Mathf.LerpUnclamped(from, endValue, t);
            });

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration) =>
            DOTween.Add(target, duration, () =>
            {
                Vector2 from = target.anchoredPosition;
                return t => target.anchoredPosition = Vector2.LerpUnclamped(from, endValue, t);
            });

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Add(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return t => target.localScale = Vector3.LerpUnclamped(from, endValue, t);
            });

        /// <summary>Turns by <paramref name="endValue"/> (Euler angles) about the world axes.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode) =>
            DOTween.Add(target, duration, () =>
            {
                Quaternion from = target.rotation;
                return t => target.rotation = Quaternion.Euler(endValue * t) * from;
            });

        /// <summary>Scale swings about its start <paramref name="vibrato"/> times and ends there; randomness is not applied.</summary>
        public static Tweener DOShakeScale(this Transform target, float duration, Vector3 strength, int vibrato, float randomness, bool fadeOut) =>
            DOTween.Add(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return t => target.localScale = from + strength * (Mathf.Sin(t * vibrato * Mathf.PI) * (fadeOut ? 1f - t : 1f));
            }).SetEase(Ease.Linear);
    }
}
