/*
 * Static global time-scale control. Setting TimeScale changes Unity's time scale, scales the fixed
 * physics step to match and notifies subscribers. DOTimescale animates the change through that
 * same setter.
 */
using DG.Tweening;
using UnityEngine;



namespace DalbeNix.Chronos
{
    public static class Chronos
    {

        public delegate void TimeScaleChanged(float timeScale);
        public static event TimeScaleChanged OnTimeScaleChanged;


        private static float? fixedDeltaTime;

        private static Tweener timeScaleTween;

        public static float TimeScale
        {
            get
            {
                return Time.timeScale;
            }
            set
            {
                SetTimescale(value);
            }
        }

        static Chronos()
        {

        }


        private static void SetTimescale(float timeScale)
        {
            Time.timeScale = timeScale;
            // The first call captures the unscaled fixed step, so later calls scale from it
            // instead of compounding. With a base of 0.02 and scale 0.5, the step becomes 0.01.
            if (fixedDeltaTime == null)
                fixedDeltaTime = Time.fixedDeltaTime;
            Time.fixedDeltaTime = (float)fixedDeltaTime * timeScale;

            if (Chronos.OnTimeScaleChanged != null)
            {
                Chronos.OnTimeScaleChanged(Time.timeScale);
            }
        }


        public static Tweener DOTimescale(float targetTimeScale, float duration, Ease ease)
        {
            // Only one time-scale tween runs at a time. SetUpdate(true) makes it run on unscaled
            // time, so tweening towards zero cannot stall itself.
            if (timeScaleTween != null)
                timeScaleTween.Kill();
            timeScaleTween = DOVirtual.Float(TimeScale, targetTimeScale, duration, value => TimeScale = value);
            timeScaleTween.SetEase(ease);
            timeScaleTween.SetUpdate(true);

            return timeScaleTween;
        }
    }
}
