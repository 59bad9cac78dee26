/*
 * Tests for the advertisement layer. Each test builds components with Make or Add and switches ad
 * availability with MoPub.SetAvailable. It then moves the engine with Step, Advance, Focus or
 * pointer events and checks callbacks, events, MoPub's banner flag and the Log list of analytics
 * lines. Interstitials, rewarded videos and banners are driven through both Advertisement and the
 * static AdvertisementManager. The later tests cover the rewarded buttons, the yes/no and loading
 * panels, and the title and info rows.
 */
using System.Collections.Generic;
using System.Linq;
using DalbeNix.MayoManager;
using DalbeNix.MayoManager.Advertisements;
using DalbeNix.MayoManager.Advertisements.RewardedButtons;
using DalbeNix.MayoManager.IntegrationCheckers;
using Telbetor.MayoSDK.Advertisement;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MoPub.AdFormat;

public class AdsTests : EngineTest
{
    /// <summary>
    /// Adds the component and sets each field by name inside one Build call; the names are strings,
    /// so a renamed field fails only when the test runs.
    /// </summary>
    private static T Make<T>(string name, params (string field, object value)[] fields) where T : Component
    {
        T made = null;
        EngineHost.Build(() =>
        {
            made = Add<T>(name);
            foreach (var (field, value) in fields) EngineHost.Set(made, field, value);
        });
        return made;
    }

    [Fact]
    public void InterstitialsArePacedForcedWhenAvailableAndReported()
    {
        var ads = Make<Advertisement>("Ads", ("_showAdsEvery", 60000));
        int closed = 0;
        // No interstitial is available yet, so this forced call shows nothing and writes no Log
        // line, but its callback still counts toward the total.
        ads.ShowInterstitial(true, "Home", () => closed++);
        Assert.False(AdvertisementManager.GetState("Interstitial"));
        MoPub.SetAvailable(Interstitial, true);
        Assert.True(AdvertisementManager.GetState("Interstitial"));
        // Now available and not forced, this call is shown and gives the Home entry of the Log;
        // the suffix after that entry's colon is not checked.
        ads.ShowInterstitial(false, "Home", () => closed++);
        EngineHost.Step();
        // The hide handler is added after the Step, so it hears only the later show: the final 14
        // is four callbacks at 1 each plus one hide at 10.
        ads.OnInterstitialHide += () => closed += 10;
        // This call falls within the pacing set by _showAdsEvery, so it is neither shown nor
        // logged, while the forced Win call after it is shown anyway.
        ads.ShowInterstitial(false, "Home", () => closed++);
        ads.ShowInterstitial(true, "Win", () => closed++);
        EngineHost.Step();
        Assert.Equal(14, closed);
        Assert.Equal(2, Log.Count);
        Assert.StartsWith("ADS_AD_INTERSTITIAL(AD_PLACEMENT:Home):", Log[0]);
        Assert.Equal("ADS_AD_INTERSTITIAL(AD_PLACEMENT:Win):0", Log[1]);
    }

    [Fact]
    public void ARewardedVideoRewardsOnceWatchedOrAtOnceWithoutAds()
    {
        var ads = Make<Advertisement>("Ads");
        var rewards = new List<bool>();
        ads.ShowRewardedVideo("Shop", rewards.Add);
        EngineHost.Step();
        MoPub.SetAvailable(RewardedVideo, true);
        // A video is available now, but this call gives nothing until the next Step, which is why
        // rewards still holds only the first call's false.
        ads.ShowRewardedVideo("Shop", rewards.Add);
        Assert.Equal(new[] { false }, rewards);
        EngineHost.Step();
        // With debugNoAds set, the reward comes at once as true even though no video is available,
        // and no Log line is written; only the watched Shop video is logged.
        EngineHost.Set(ads, "debugNoAds", true);
        MoPub.SetAvailable(RewardedVideo, false);
        ads.ShowRewardedVideo("Shop", rewards.Add);
        Assert.Equal(new[] { false, true, true }, rewards);
        Assert.Equal(new[] { "ADS_AD_REWARDED_VIDEO(AD_PLACEMENT:Shop):0" }, Log);
    }

    [Fact]
    public void TheBannerRetriesUpToItsMaxShowsAndHides()
    {
        var ads = Make<Advertisement>("Ads", ("showBannerRetryEvery", 1f), ("showBannerRetryMax", 2f));
        int failed = 0;
        ads.OnBannerNotDisplayed += () => failed++;
        // The banner retries every 1 second, at most twice. The attempt at 0 and the retry at 1
        // fail, and the retry at 2 finds a banner, so failed ends at 2.
        AdvertisementManager.ShowAd("Banner");
        EngineHost.Advance(1.1f);
        MoPub.SetAvailable(Banner, true);
        EngineHost.Advance(1f);
        Assert.Equal(2, failed);
        Assert.True(ads.IsBannerDisplayed && MoPub.BannerVisible);
        AdvertisementManager.HideAd("Banner");
        Assert.False(ads.IsBannerDisplayed || MoPub.BannerVisible);
        MoPub.SetAvailable(Banner, false);
        // With nothing available, the first attempt and both retries fail and then retrying stops,
        // so failed rises by 3 to 5 although 5 seconds pass.
        ads.ShowBanner();
        EngineHost.Advance(5f);
        Assert.Equal(5, failed);
    }

    [Fact]
    public void APendingBannerRetryStaysHiddenAfterHideBanner()
    {
        var ads = Make<Advertisement>("Ads", ("showBannerRetryEvery", 1f), ("showBannerRetryMax", 2f));
        ads.ShowBanner();
        // The banner turns available within the 2 seconds that the two retries would cover, so a
        // retry left pending after HideBanner would show it.
        ads.HideBanner();
        MoPub.SetAvailable(Banner, true);
        EngineHost.Advance(2f);
        Assert.False(ads.IsBannerDisplayed || MoPub.BannerVisible);
    }

    [Fact]
    public void FocusLossHidesTheBannerAndAReplacedAdvertisementStopsListening()
    {
        var old = Make<Advertisement>("Ads");
        int heard = 0;
        old.OnRewardedVideoAvailable += () => heard++;
        // A second Advertisement on an object of the same name takes over; the handler on the old
        // one must not run when a rewarded video turns available, so heard stays 0.
        var ads = Make<Advertisement>("Ads");
        EngineHost.Step();
        MoPub.SetAvailable(Banner, true);
        MoPub.SetAvailable(RewardedVideo, true);
        ads.ShowBanner();
        // Losing focus hides the shown banner, and regaining it shows the banner again with no new
        // ShowBanner call.
        EngineHost.Focus(false);
        Assert.False(MoPub.BannerVisible);
        EngineHost.Focus(true);
        Assert.Equal((true, 0), (MoPub.BannerVisible, heard));
    }

    [Fact]
    public void AutoAdsShowOneInterstitialOnceThePlayerIsIdle()
    {
        var ads = Make<Advertisement>("Ads", ("_showAdsEvery", 1), ("_autoAdsEnable", true), ("_autoAdsEvery", 5));
        MoPub.SetAvailable(Interstitial, true);
        int shown = 0;
        ads.OnInterstitialShow += () => shown++;
        ads.SetAutoAds(true, "Idle");
        // Four idle seconds are followed by a touch, and the three seconds after the touch are
        // under the 5-second auto-ads interval, so nothing is shown.
        EngineHost.Advance(4f);
        EngineHost.PointerDown(Vector2.zero);
        EngineHost.Step();
        EngineHost.PointerUp(Vector2.zero);
        EngineHost.Advance(3f);
        Assert.Equal(0, shown);
        // Twelve more idle seconds span two 5-second intervals, yet they give exactly one show.
        EngineHost.Advance(12f);
        Assert.Equal(1, shown);
    }

    [Fact]
    public void RewardedButtonsSwitchSpriteRotateAndFillAsAVideoComesAndGoes()
    {
        // Two distinct sprites let the assertions tell which one the image holds.
        var sprites = new[] { Sprite.Create(null, default, default), Sprite.Create(null, default, default) };
        var image = Add<Image>("Icon");
        var fill = Add<Image>("Fill");
        var button = Add<Button>("Button");
        Make<RewardedButtonSwitchSprite>("Reward", ("button", button), ("image", image), ("imageProgression", fill),
            ("spriteVideoAvailable", sprites[0]), ("spriteVideoNotAvailable", sprites[1]), ("rotateVideoNotAvailable", true),
            ("rotateSpeed", 1f), ("rotateStep", 4), ("autoProgression", true), ("autoProgressionDuration", 2f));
        // There is no video yet and rotateVideoNotAvailable is set, so after half a second the
        // icon has turned away from 0.
        EngineHost.Advance(0.5f);
        Assert.NotEqual(0f, image.rectTransform.eulerAngles.z);
        MoPub.SetAvailable(RewardedVideo, true);
        // Once a video is available, the image takes the available sprite, the button is enabled
        // and the rotation is back at exactly 0.
        EngineHost.Advance(0.5f);
        Assert.Equal((sprites[0], true, 0f), (image.sprite, button.enabled, image.rectTransform.eulerAngles.z));
        MoPub.SetAvailable(RewardedVideo, false);
        // Two seconds have passed since the button was made, the whole autoProgressionDuration,
        // yet the fill must be partway, between 0.1 and 0.9.
        EngineHost.Advance(1f);
        Assert.Equal((sprites[1], false), (image.sprite, button.enabled));
        Assert.InRange(fill.fillAmount, 0.1f, 0.9f);
    }

    [Fact]
    public void ARewardedButtonEnabledWithAVideoStartsTurningWhenTheVideoGoes()
    {
        var image = Add<Image>("Icon");
        Make<Advertisement>("Ads");
        MoPub.SetAvailable(RewardedVideo, true);
        // The button is made while a video is already available; the check is that losing the
        // video afterwards still starts the rotation.
        Make<RewardedButtonSwitchSprite>("Reward", ("button", Add<Button>("Button")), ("image", image),
            ("rotateVideoNotAvailable", true), ("rotateSpeed", 1f), ("rotateStep", 4));
        MoPub.SetAvailable(RewardedVideo, false);
        EngineHost.Advance(0.5f);
        Assert.NotEqual(0f, image.rectTransform.eulerAngles.z);
    }

    [Fact]
    public void ARewardedButtonPressShowsTheVideoOfItsPlacementBetweenItsEvents()
    {
        var events = new List<string>();
        var before = new UnityEngine.Events.UnityEvent();
        before.AddListener(() => events.Add("before"));
        var after = new RewardedButton.ClickAfterRewardedEvent();
        after.AddListener(rewarded => events.Add($"after {rewarded}"));
        var reward = Make<RewardedButtonSwitchSprite>("Reward", ("button", Add<Button>("Button")), ("rewardedPlacement", "Revive"),
            ("OnClickBeforeRewarded", before), ("OnClickAfterRewarded", after));
        MoPub.SetAvailable(RewardedVideo, true);
        // The events must come in this order: before, then after with true once the Step has
        // passed; the Log names the button's Revive placement.
        reward.OnClick();
        EngineHost.Step();
        Assert.Equal(new[] { "before", "after True" }, events);
        Assert.Equal(new[] { "ADS_AD_REWARDED_VIDEO(AD_PLACEMENT:Revive):0" }, Log);
    }

    [Fact]
    public void YesNoShowsNoAfterItsDelayAndTheLoadingBackgroundCallsBackOnClose()
    {
        var no = Add<CanvasGroup>("No");
        Make<ButtonYesNoRewarded>("YesNo", ("noButtonCanvasGroup", no), ("noButtonDelay", 2f));
        // 1.9 seconds is under the 2-second noButtonDelay, so the no button is still invisible and
        // not clickable; 0.2 more seconds cross the delay.
        EngineHost.Advance(1.9f);
        Assert.Equal((0f, false), (no.alpha, no.interactable));
        EngineHost.Advance(0.2f);
        Assert.Equal((1f, true), (no.alpha, no.interactable));

        var background = Add<LoadingAdsBackground>("Loading");
        int closed = 0;
        background.Activate(() => closed++);
        background.ButtonClose();
        // This Activate has no callback, yet closed still reaches 2, so the second close runs the
        // callback given to the first Activate; the object ends inactive.
        background.Activate();
        background.ButtonClose();
        Assert.Equal((2, false), (closed, background.gameObject.activeSelf));
    }

    [Fact]
    public void TitleAndInfoRowsAreClonedBesideTheirPrototypesAndUnclonedTogether()
    {
        var panel = new GameObject("Panel").transform;
        // Adds a T on its own object under the panel and gives each named Text field its own Text
        // component on that object.
        T Row<T>(params string[] texts) where T : Component
        {
            var row = Add<T>(typeof(T).Name);
            row.transform.SetParent(panel);
            foreach (var text in texts) EngineHost.Set(row, text, row.gameObject.AddComponent<Text>());
            return row;
        }
        var title = Row<Title>("titleText");
        var info = Row<Info>("titleText", "valueText");
        title.Clone().AddTitle("--");
        info.Clone().AddInfo("Level", "[ 3 ]");
        // Only non-empty texts are joined, so the prototypes' empty Texts drop out and the title
        // clone's text comes ahead of the info clone's two texts.
        Assert.Equal("--,Level,[ 3 ]", string.Join(",", panel.GetComponentsInChildren<Text>().Select(t => t.text).Where(t => !string.IsNullOrEmpty(t))));
        title.UncloneAll();
        info.UncloneAll();
        // The clones are gone from the count only after this Step; then just the two prototypes
        // remain under the panel.
        EngineHost.Step();
        Assert.Equal(2, panel.childCount);
    }
}
