/*
 * Tests for AppVersion and Device: Launch restarts the host, sets the version and adds a
 * ReportingVersion, so a sequence of launches shows which version changes count as updates, and
 * Device is read after the screen size and dpi are set.
 */
using System.Collections.Generic;
using DalbeNix.Core.Helpers;
using UnityEngine;
using Xunit;

public class AppVersionAndDeviceTests : EngineTest
{
    public class ReportingVersion : AppVersion
    {
        public static readonly List<string> Updates = new List<string>();

        /// <summary>
        /// The handler is handed in before base.Awake, so it is in place for this launch's update
        /// check; a null previous version is printed as none.
        /// </summary>
        protected override void Awake()
        {
            WhenUpdated((from, to) => Updates.Add($"{from ?? "none"}->{to}"));
            base.Awake();
        }
    }

    private void Launch(string version)
    {
        Restart();
        EngineHost.Version = version;
        Add<ReportingVersion>("Version");
    }

    [Fact]
    public void AnUpdateIsReportedOnlyWhenTheVersionDiffersFromTheLastLaunch()
    {
        ReportingVersion.Updates.Clear();

        Launch("1.0.0");
        Launch("1.0.0");
        Launch("1.1.0");

        Assert.Equal(new[] { "none->1.0.0", "1.0.0->1.1.0" }, ReportingVersion.Updates);
        // EngineHost.Version is static, so it is put back to 1.0.0 for the tests that follow.
        EngineHost.Version = "1.0.0";
    }

    [Fact]
    public void AHandlerHandedInAfterStartUpHearsOfThisLaunchsUpdate()
    {
        var updates = new List<string>();
        foreach (var version in new[] { "1.0.0", "1.2.0" })
        {
            Restart();
            EngineHost.Version = version;
            EngineHost.Start();
            AppVersion.Instance.WhenUpdated((from, to) => updates.Add($"{from}->{to}"));
        }
        EngineHost.Version = "1.0.0";

        // The first launch has no previous version, and interpolating null gives an empty string,
        // hence ->1.0.0.
        Assert.Equal(new[] { "->1.0.0", "1.0.0->1.2.0" }, updates);
    }

    [Fact]
    public void DeviceMeasuresTheScreenAndReportsRatioChanges()
    {
        int changes = 0;
        Device.OnRatioChanged += () => changes++;
        EngineHost.SetScreen(1080, 1920, 400f);
        EngineHost.Start();

        Assert.Equal(1920f / 1080f, Device.Ratio, 4);
        // A 1080 by 1920 screen has a diagonal of about 2203 pixels, which at 400 dpi is about 5.5
        // inches.
        Assert.Equal(5.5f, Device.DeviceDiagonal, 1);
        Assert.True(Device.IsPhone);

        EngineHost.SetScreen(1536, 2048, 0f);
        EngineHost.Step();
        // A dpi of 0 leaves ResolutionDpi at 160.
        Assert.Equal(160f, Device.ResolutionDpi);
        Assert.True(Device.IsTablet);

        EngineHost.SetScreen(540, 1024, 0f, nativeWidth: 1536, nativeHeight: 2048);
        EngineHost.Step();
        // A width of 540 out of a native 1536 gives a scale of 0.3515625, and 160 × 0.3515625 =
        // 56.25 for the target dpi.
        Assert.Equal(540f / 1536f, Device.ResolutionDownScale, 4);
        Assert.Equal(160f * 540f / 1536f, Device.FixedTargetDpi, 2);
        Assert.True(changes >= 2);
        EngineHost.SetScreen(1080, 1920, 400f);
    }
}
