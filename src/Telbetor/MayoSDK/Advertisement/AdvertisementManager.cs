using UnityEngine;
using Ads = DalbeNix.MayoManager.Advertisement;

namespace Telbetor.MayoSDK.Advertisement
{
    /// <summary>
    /// The SDK's ad placements, "Interstitial" and "Banner", played by the game's Advertisement.
    /// </summary>
    public class AdvertisementManager : MonoBehaviour
    {
        /// <summary>
        /// An interstitial is ready when one is available; the banner, unless ads are off for debugging.
        /// </summary>
        public static bool GetState(string placement)
        {
            return placement == "Interstitial" ? Ads.Instance.IsInterstitialAvailable : !Ads.Instance.DebugNoAds;
        }

        public static void ShowAd(string placement)
        {
            if (placement == "Interstitial")
                Ads.Instance.ShowInterstitial(placement);
            else
                Ads.Instance.ShowBanner();
        }

        public static void HideAd(string placement)
        {
            Ads.Instance.HideBanner();
        }
    }
}
