using UnityEngine;

namespace DalbeNix.Core.Extensions
{
    public static class TimeX
    {
        // Check if prompted duration is reach
        public static bool IsTimeUp(float startTime, float duration)
        {
            // Time.time is scaled game time, so startTime must come from it, and a timeScale of 0
            // halts the countdown.
            return Time.time - startTime >= duration;
        }
        
        // Calculate percentage of progression 
        public static float TimeProgression(float startTime, float duration)
        {
            // Unclamped: exceeds 1 after duration ends; zero duration gives infinity or NaN.
            return (Time.time - startTime) / duration;
        }
    }
}
