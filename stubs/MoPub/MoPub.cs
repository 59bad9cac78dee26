// Stand-in for the MoPub ad SDK: a banner, interstitials and rewarded videos. Nothing is loaded
// unless the host says so (SetAvailable). A full-screen ad plays to its end at once: shown, then
// rewarded (a rewarded video), then dismissed; the banner stays visible until hidden. A reset
// forgets loads and listeners.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class MoPub
{
    public enum AdFormat
    {
        Banner,
        Interstitial,
        RewardedVideo
    }

    public static event Action<AdFormat> OnLoaded, OnFailed, OnShown, OnDismissed;
    public static event Action OnRewarded;

    private static readonly HashSet<AdFormat> loaded = new HashSet<AdFormat>();

    public static bool BannerVisible { get; private set; }

    static MoPub() => PlayerLoop.AddHook(LoopPhase.Reset, () =>
    {
        loaded.Clear();
        BannerVisible = false;
        OnLoaded = OnFailed = OnShown = OnDismissed = null;
        OnRewarded = null;
    });

    /// <summary>The host's side: an ad of the format loads (true) or fails to load (false).</summary>
    public static void SetAvailable(AdFormat format, bool available)
    {
        if (available && loaded.Add(format)) OnLoaded?.Invoke(format);
        else if (!available && loaded.Remove(format)) OnFailed?.Invoke(format);
    }

    /// <summary>Shows a loaded ad; false (and a failure) when none is loaded.</summary>
    public static bool Show(AdFormat format)
    {
        if (!loaded.Contains(format))
        {
            OnFailed?.Invoke(format);
            return false;
        }
        OnShown?.Invoke(format);
        if (format == AdFormat.Banner) return BannerVisible = true;
        if (format == AdFormat.RewardedVideo) OnRewarded?.Invoke();
        OnDismissed?.Invoke(format);
        return true;
    }

    public static void HideBanner() => BannerVisible = false;
}
