using DalbeNix.Core.DesignPatterns;
using System.Collections;

namespace DalbeNix.MayoManager.Advertisements
{
    /// <summary>
    /// Asks the ad SDK for the banner, interstitials and rewarded videos. Full-screen ads are
    /// shown a frame after the request, once the calling UI has finished its frame.
    /// </summary>
    public class MoPubDisplayer : Singleton<MoPubDisplayer>
    {
        protected System.Action<bool> rewardedCallback;
        protected bool rewarded;

        protected override void Awake()
        {
            base.Awake();
            MoPub.OnRewarded += () => rewarded = true;
            MoPub.OnDismissed += _format =>
            {
                if (_format == MoPub.AdFormat.RewardedVideo) CloseRewardedVideo();
            };
        }

        public bool Show()
        {
            return MoPubManager.Instance.Show();
        }

        public void Hide()
        {
            MoPubManager.Instance.Hide();
        }

        public void ShowInterstitialAd(string _placement, bool _withDelay)
        {
            if (_withDelay)
                StartCoroutine(ShowNextFrame(MoPub.AdFormat.Interstitial));
            else
                MoPub.Show(MoPub.AdFormat.Interstitial);
        }

        /// <summary>
        /// Shows a rewarded video a frame later; the callback hears whether it rewarded once it
        /// closes, or false at once when none is loaded.
        /// </summary>
        public void ShowRewardedVideoWithDelay(string _placement, System.Action<bool> _callback)
        {
            rewardedCallback = _callback;
            rewarded = false;
            StartCoroutine(ShowNextFrame(MoPub.AdFormat.RewardedVideo));
        }

        protected IEnumerator ShowNextFrame(MoPub.AdFormat _format)
        {
            yield return null;
            if (!MoPub.Show(_format) && _format == MoPub.AdFormat.RewardedVideo)
                CloseRewardedVideo();
        }

        protected void CloseRewardedVideo()
        {
            var callback = rewardedCallback;
            rewardedCallback = null;
            callback?.Invoke(rewarded);
        }
    }
}
