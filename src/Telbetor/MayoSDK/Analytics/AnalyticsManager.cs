/*
 * Fans every analytics call out to two back ends, so the rest of the game reports through one
 * component. Awake builds the back-end array and initializes it. Every interface method then
 * passes its arguments unchanged to each back end, in array order, through Each.
 */
using Telbetor.Internal.Analytics;
using UnityEngine;

namespace Telbetor.MayoSDK.Analytics
{
    /// <summary>
    /// The SDK's analytics: hands every event on to the back ends, Adjust and GameAnalytics, which
    /// it starts when it wakes. Regaining the focus reports a session.
    /// </summary>
    public class AnalyticsManager : MonoBehaviour, IAnalyticsManager
    {
        private IAnalyticsManager[] managers;

        public bool IsInitialized { get; private set; }

        private void Awake()
        {
            // AdjustManager is added as a component on this GameObject, while GameAnalyticsManager
            // is a plain object. The array must exist before Initialize, which reaches it through
            // Each.
            managers = new IAnalyticsManager[] { gameObject.AddComponent<AdjustManager>(), new GameAnalyticsManager() };
            Initialize();
        }

        private void OnApplicationFocus(bool focus)
        {
            if (focus) ApplicationSession();
        }

        /// <summary>
        /// Before Awake the array is null, so any call throws. An exception from one back end
        /// leaves the back ends after it without that event.
        /// </summary>
        private void Each(System.Action<IAnalyticsManager> send)
        {
            foreach (var manager in managers) send(manager);
        }

        public void Initialize()
        {
            Each(m => m.Initialize());
            // This is set once every back end's Initialize has returned; their own IsInitialized
            // values are not consulted.
            IsInitialized = true;
        }

        public void SendAttResult(string eventName) => Each(m => m.SendAttResult(eventName));
        public void LevelStarted(string levelName) => Each(m => m.LevelStarted(levelName));
        public void LevelPassed(string levelName, int score) => Each(m => m.LevelPassed(levelName, score));
        public void LevelFailed(string levelName, int score) => Each(m => m.LevelFailed(levelName, score));
        public void CustomEvent(string eventName) => Each(m => m.CustomEvent(eventName));
        public void CustomEvent(string eventName, float eventValue) => Each(m => m.CustomEvent(eventName, eventValue));
        public void InterstitialShowed(string impressionData, string adUnit, string countryCode, string networkName) => Each(m => m.InterstitialShowed(impressionData, adUnit, countryCode, networkName));
        public void RewardVideoValidated(string impressionData, string adUnit, string countryCode, string networkName) => Each(m => m.RewardVideoValidated(impressionData, adUnit, countryCode, networkName));
        public void BannerLoaded(string impressionData, string adUnit, string countryCode, string networkName) => Each(m => m.BannerLoaded(impressionData, adUnit, countryCode, networkName));
        public void InAppPurchaseMade(string item, string currency, string value) => Each(m => m.InAppPurchaseMade(item, currency, value));
        public void ApplicationInstalled() => Each(m => m.ApplicationInstalled());
        public void ApplicationSession() => Each(m => m.ApplicationSession());
    }
}
