/*
 * A singleton that adds up session playtime in seconds from the wall-clock difference between
 * frames. Level and step analytics events read SessionPlaytime to time their progressions.
 */
using DalbeNix.Core.DesignPatterns;
using System;
using UnityEngine;

namespace DalbeNix.MayoManager.Analyticss
{
    public class AnalyticsTime : SingletonAutoInitialize<AnalyticsTime>
    {
        protected DateTime previousDateTimeNow = default;
        protected TimeSpan timeSpan = default;
        protected float sessionPlaytime = 0.0f;

        public float SessionPlaytime { get { return this.sessionPlaytime; } }

        protected void Start()
        {
            this.previousDateTimeNow = DateTime.Now;
        }

        protected void Update()
        {
            var dateTimeNow = DateTime.Now;

            // For example, frames at 10.000 s and 10.016 s add 0.016 to the total.
            this.timeSpan = dateTimeNow - this.previousDateTimeNow;

            this.sessionPlaytime += (float)this.timeSpan.TotalSeconds;

            this.previousDateTimeNow = dateTimeNow;
        }

        /// <summary>
        /// The time spent in the background is not playtime.
        /// </summary>
        protected void OnApplicationFocus(bool _focus)
        {
            // Resetting the reference on every focus change keeps the first Update after refocus
            // from counting the unfocused gap.
            this.previousDateTimeNow = DateTime.Now;
        }
    }
}
