using DalbeNix.Core.DesignPatterns;

namespace DalbeNix.MayoManager.Advertisements
{
    /// <summary>
    /// Hears the ad SDK and hands its news on: a format loaded or failed to load (available or
    /// not), a full-screen ad shown or dismissed. Shows and hides the banner view.
    /// </summary>
    public class MoPubManager : Singleton<MoPubManager>
    {
        public System.Action<MoPub.AdFormat, bool> OnAvailabilityChanged;
        public System.Action<MoPub.AdFormat, bool> OnDisplayChanged;

        protected override void Awake()
        {
            base.Awake();
            MoPub.OnLoaded += _format => OnAvailabilityChanged?.Invoke(_format, true);
            MoPub.OnFailed += _format => OnAvailabilityChanged?.Invoke(_format, false);
            MoPub.OnShown += _format => OnDisplayChanged?.Invoke(_format, true);
            MoPub.OnDismissed += _format => OnDisplayChanged?.Invoke(_format, false);
        }

        /// <summary>
        /// Shows the banner; false when none is loaded.
        /// </summary>
        public bool Show()
        {
            return MoPub.Show(MoPub.AdFormat.Banner);
        }

        public void Hide()
        {
            MoPub.HideBanner();
        }
    }
}
