/*
 * Sends app resumes, ad impression revenue, in-app purchases and tracking consent results to the
 * Adjust SDK, as one implementation of IAnalyticsManager. Initialize reads the app token from a
 * Resources text asset, configures the SDK and starts it. The banner, interstitial and
 * rewarded-video handlers follow one shared path that turns parsed impression data into an ad
 * revenue record. Level events don't go to Adjust directly; they are forwarded as prefixed names
 * to AnalyticsManager.
 */
using UnityEngine;
using com.adjust.sdk;
using System.Globalization;

namespace Telbetor.Internal.Analytics
{
    public class AdjustManager : MonoBehaviour, IAnalyticsManager
    {
        /// <summary>
        /// Becomes true only after Adjust.start returns in Initialize, and stays false if loading
        /// the token or starting the SDK throws.
        /// </summary>
        public bool IsInitialized { get; private set; }


        public void ApplicationInstalled()
        {

        }
        public void ApplicationSession()
        {
            Adjust.onResume();
        }
        /// <summary>
        /// Only impressionData feeds the record; adUnit, countryCode and networkName are not read.
        /// The interstitial and rewarded-video handlers repeat these same steps.
        /// </summary>
        public void BannerLoaded(string impressionData, string adUnit, string countryCode, string networkName)
        {
            // Any exception from parsing impressionData or from the SDK is swallowed, so no
            // revenue is tracked and the caller gets no error.
            try
            {
                ImpressionData data = new ImpressionData(impressionData);

                AdjustAdRevenue adRevenue = new AdjustAdRevenue(AdjustConfig.AdjustAdRevenueSourceMopub);
                // The currency is fixed to USD here.
                adRevenue.setRevenue(data.Revenue, "USD");
                adRevenue.setAdRevenueNetwork(data.AdNetwork);
                adRevenue.setAdRevenueUnit(data.AdUnitId);
                adRevenue.setAdRevenuePlacement(data.Placement);
                Adjust.trackAdRevenue(adRevenue);
            }
            catch
            {
                //ignored
            }
        }

        public void CustomEvent(string eventName)
        {
        }
        public void CustomEvent(string eventName, float eventValue)
        {
        }

        public void InAppPurchaseMade(string item, string currency, string value)
        {
            // Invariant culture makes "1.99" parse as 1.99 even on devices whose locale uses a
            // decimal comma. A non-numeric value throws FormatException, and this method does not
            // catch it.
            float realValue = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            // The item identifier is used directly as the Adjust event token.
            string eventName = item;
            AdjustEvent e = new AdjustEvent(eventName);
            e.setRevenue(realValue,currency);
            Adjust.trackEvent(e);
        }

        public void Initialize()
        {
            // The app token is the text of the "gaia" asset. If that asset is missing, the cast
            // yields null and reading its text throws before the SDK starts.
            var appToken = (Resources.Load("gaia") as TextAsset).text;

            AdjustConfig config = new AdjustConfig(appToken, AdjustEnvironment.Production);
            // The SDK runs in the production environment with its logging suppressed, and
            // background sending lets queued events go out while the app is not in the foreground.
            config.setLogLevel(AdjustLogLevel.Suppress);
            config.setSendInBackground(true);


            Adjust.start(config);
            IsInitialized = true;
        }
        public void InterstitialShowed(string impressionData, string adUnit, string countryCode, string networkName)
        {
            try
            {
                ImpressionData data = new ImpressionData(impressionData);

                AdjustAdRevenue adRevenue = new AdjustAdRevenue(AdjustConfig.AdjustAdRevenueSourceMopub);
                adRevenue.setRevenue(data.Revenue, "USD");
                adRevenue.setAdRevenueNetwork(data.AdNetwork);
                adRevenue.setAdRevenueUnit(data.AdUnitId);
                adRevenue.setAdRevenuePlacement(data.Placement);
                Adjust.trackAdRevenue(adRevenue);
            }
            catch
            {
                //ignored
            }
        }


        public void LevelFailed(string levelName, int score)
        {
            // For level "3" with score 120, this forwards "levelfail_3" with the value 120.
            // LevelPassed and LevelStarted use the levelpass_ and levelstart_ prefixes, and
            // LevelStarted passes no value.
            AnalyticsManager.CustomEvent("levelfail_" + levelName, score);
        }
        public void LevelPassed(string levelName, int score)
        {
            AnalyticsManager.CustomEvent("levelpass_" + levelName, score);
        }
        public void LevelStarted(string levelName)
        {
            AnalyticsManager.CustomEvent("levelstart_" + levelName);
        }
        public void RewardVideoValidated(string impressionData, string adUnit, string countryCode, string networkName)
        {
            try
            {
                ImpressionData data = new ImpressionData(impressionData);

                AdjustAdRevenue adRevenue = new AdjustAdRevenue(AdjustConfig.AdjustAdRevenueSourceMopub);
                adRevenue.setRevenue(data.Revenue, "USD");
                adRevenue.setAdRevenueNetwork(data.AdNetwork);
                adRevenue.setAdRevenueUnit(data.AdUnitId);
                adRevenue.setAdRevenuePlacement(data.Placement);
                Adjust.trackAdRevenue(adRevenue);
            }
            catch
            {
                //ignored
            }
        }


        public void SendAttResult(string eventName)
        {
            // An event is tracked only when the requested name equals the text of the "att" asset;
            // any other name is dropped silently.
            var attToken = (Resources.Load("att") as TextAsset).text;
            if (attToken == eventName)
            {
                AdjustEvent attEvent = new AdjustEvent(eventName);
                Adjust.trackEvent(attEvent);
            }
        }
    }
}
