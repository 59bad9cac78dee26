/*
 * The contract that each analytics back end fulfils, and that the SDK's fan-out manager fulfils as
 * well. It covers setup with a readiness flag, level start, pass and fail with a score, custom
 * events, ad revenue reports given as strings, purchases, and install and session reports.
 */
namespace Telbetor.Internal.Analytics
{
    /// <summary>
    /// An analytics back end of the SDK.
    /// </summary>
    public interface IAnalyticsManager
    {
        bool IsInitialized { get; }
        void Initialize();
        void SendAttResult(string eventName);
        void LevelStarted(string levelName);
        void LevelPassed(string levelName, int score);
        void LevelFailed(string levelName, int score);
        void CustomEvent(string eventName);
        void CustomEvent(string eventName, float eventValue);
        void InterstitialShowed(string impressionData, string adUnit, string countryCode, string networkName);
        void RewardVideoValidated(string impressionData, string adUnit, string countryCode, string networkName);
        void BannerLoaded(string impressionData, string adUnit, string countryCode, string networkName);
        void InAppPurchaseMade(string item, string currency, string value);
        void ApplicationInstalled();
        void ApplicationSession();
    }
}
