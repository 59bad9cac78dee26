/*
 * Implements IAnalyticsManager with every method body empty, so level, ad, purchase, install and
 * session calls made through it return without recording or sending anything.
 */
namespace Telbetor.Internal.Analytics {
    internal class GameAnalyticsManager : IAnalyticsManager {
        /// <summary>
        /// Initialize does not set this, so it stays false until a caller assigns it.
        /// </summary>
        public bool IsInitialized { get; set; }

        public void Initialize() {
        }

        public void SendAttResult(string eventValue) {
        }

        public void LevelStarted(string levelName) {
        }

        public void LevelPassed(string levelName, int score) {
        }

        public void LevelFailed(string levelName, int score) {
        }

        public void CustomEvent(string eventName) {
        }

        public void CustomEvent(string eventName, float eventValue) {
        }

        /// <summary>
        /// The ad callbacks ignore all four arguments, so null or empty strings pass without error.
        /// </summary>
        public void InterstitialShowed(string impressionData, string adUnit, string countryCode, string networkName) {
        }

        public void RewardVideoValidated(string impressionData, string adUnit, string countryCode, string networkName) {
        }

        public void BannerLoaded(string impressionData, string adUnit, string countryCode, string networkName) {
        }

        /// <summary>
        /// The value arrives as a string and is never parsed, so a malformed amount raises no
        /// exception here.
        /// </summary>
        public void InAppPurchaseMade(string item, string currency, string value) {
        }

        public void ApplicationInstalled() {
        }

        public void ApplicationSession() {
        }
    }
}
