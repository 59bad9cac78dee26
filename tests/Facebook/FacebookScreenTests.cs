/*
 * Drives the Facebook SDK example screens under the test host. Open finds a screen's type by name
 * in Assembly-CSharp, adds it to a new GameObject and steps once so that it starts. Each test
 * types into fields and presses buttons by their labels through MenuBase, steps so the answer can
 * arrive, and reads what the screen shows from its Lines.
 */
using System;
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class FacebookScreenTests : EngineTest
{
    private static MenuBase Open(string screen)
    {
        var menu = (MenuBase)new GameObject(screen).AddComponent(Type.GetType($"Facebook.Unity.Example.{screen}, Assembly-CSharp"));
        EngineHost.Step();
        return menu;
    }

    [Fact]
    public void GraphRequestShowsTheQueryAnswerTheProfilePhotoAndThePostedScreenshot()
    {
        var menu = Open("GraphRequest");
        menu.Type("Request", "me?fields=name");
        menu.Press("Call Graph API");
        EngineHost.Step();
        Assert.Contains("Response: {\"name\":\"Test User\"}", menu.Lines);

        menu.Press("Get Profile Photo");
        EngineHost.Step();
        Assert.Contains("<picture 50x50>", menu.Lines);

        menu.Press("Take and Upload Screenshot");
        // The screenshot path is given two frames before its response is checked.
        EngineHost.Step(2);
        Assert.Contains("Response: {\"id\":\"1\"}", menu.Lines);
    }

    [Fact]
    public void CallGraphApiWithNothingTypedShowsTheError()
    {
        var menu = Open("GraphRequest");
        menu.Press("Call Graph API");
        EngineHost.Step();
        // With an empty query the call fails, and the screen shows an error status.
        Assert.Contains("Status: Error", menu.Lines);
    }

    [Fact]
    public void PayOfAProductAnswersCancelled()
    {
        var menu = Open("Pay");
        menu.Type("Product", "coins");
        menu.Press("Call Pay");
        EngineHost.Step();
        Assert.Contains("Status: Cancelled", menu.Lines);
        // The cancelled result is also written to the Debug log as a plain message, so it appears
        // in Log without a type prefix.
        Assert.Contains("Cancelled: {\"product\":\"coins\",\"status\":\"cancelled\"}", Log);
    }
}
