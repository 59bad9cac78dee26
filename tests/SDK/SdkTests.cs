/*
 * Checks that loading a first scene leaves a single _SDK object with all five managers. It also
 * checks that analytics calls, focus and ad impressions reach Adjust, each one recorded in
 * Adjust.Tracked in call order.
 */
using com.adjust.sdk;
using Telbetor.Internal.Analytics;
using Telbetor.MayoSDK;
using Telbetor.MayoSDK.Advertisement;
using Telbetor.MayoSDK.CrossPromo;
using Telbetor.MayoSDK.Purchasing;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SdkTests : EngineTest
{
    [Fact]
    public void OneSdkObjectHoldsItsManagersFromBeforeTheFirstSceneAndAdjustHearsTheGame()
    {
        EngineHost.RegisterScene("Home", () => { });
        EngineHost.Start();
        SceneManager.LoadScene("Home");
        EngineHost.Step();
        var sdk = Assert.Single(Object.FindObjectsOfType<TelbetorSDK>()).gameObject;
        Assert.Equal("_SDK", sdk.name);
        Assert.All(new[] { typeof(AdvertisementManager), typeof(Telbetor.MayoSDK.Analytics.AnalyticsManager), typeof(AdjustManager),
            typeof(CrossPromoManager), typeof(PurchasingManager) }, t => Assert.NotNull(sdk.GetComponent(t)));

        TelbetorSDK.Analytics.LevelStarted("3");
        TelbetorSDK.Analytics.LevelPassed("3", 120);
        TelbetorSDK.Analytics.InAppPurchaseMade("coins", "EUR", "4.99");
        EngineHost.Focus(true);
        // Regaining focus adds "session" after the three events.
        Assert.Equal(new[] { "start gaia", "event levelstart_3", "event levelpass_3 value=120", "event coins 4.99 EUR", "session" }, Adjust.Tracked);
    }

    [Fact]
    public void AdjustTakesTheRevenueOfReadableImpressionsAndTheConsentEventOfItsToken()
    {
        var adjust = Add<AdjustManager>("Adjust");
        adjust.Initialize();
        // Revenue, network, ad unit and placement are taken from the impression JSON.
        adjust.RewardVideoValidated("{\"Revenue\":0.02,\"AdNetwork\":\"net\",\"AdUnitId\":\"unit\",\"Placement\":\"Win\"}", "unit", "FR", "net");
        // Unreadable impression JSON records nothing.
        adjust.BannerLoaded("not json", "unit", "FR", "net");
        adjust.SendAttResult("ATT");
        // Only the lower-case "att" token records the consent event; "ATT" records nothing.
        adjust.SendAttResult("att");
        Assert.Equal(new[] { "start gaia", "revenue mopub 0.02 USD net unit Win", "event att" }, Adjust.Tracked);
    }
}
