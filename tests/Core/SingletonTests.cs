/*
 * Checks Singleton<T> under default settings and under a SingletonAttribute, and checks that some
 * singletons exist before the first scene is built. Scenes are registered with EngineHost together
 * with an optional callback that builds their contents, and Start loads scene A. Later loads go
 * through SceneManager, and a Step lets them complete.
 */
using DalbeNix.Core.DesignPatterns;
using DalbeNix.Core.Helpers;
using DalbeNix.MayoManager.Analyticss;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SingletonTests : EngineTest
{
    /// <summary>
    /// Kept uses the default settings: Instance creates one on demand, a newer instance replaces
    /// it, it outlives a scene load, and only the component is destroyed.
    /// </summary>
    public class Kept : Singleton<Kept> { }

    /// <summary>
    /// Under this attribute, later instances are ignored and their GameObject is destroyed,
    /// Instance creates nothing, and the instance is gone after the next scene load.
    /// </summary>
    [Singleton(false, SingletonAttribute.MultipleInstanceMode.Ignore, SingletonAttribute.AutoCreateMode.Disable, SingletonAttribute.DestroyMode.GameObject)]
    public class SceneOnly : Singleton<SceneOnly> { }

    [Fact]
    public void InstanceIsMadeOnDemandReplacedByANewerOneAndKeptAcrossSceneLoads()
    {
        EngineHost.RegisterScene("A", null);
        EngineHost.RegisterScene("B", null);
        EngineHost.Start();

        var first = Kept.Instance;
        Assert.NotNull(first);
        var second = Add<Kept>("Second");
        // One Step lets the new component run its startup, which is when it takes over as the
        // instance.
        EngineHost.Step();

        Assert.Same(second, Kept.Instance);
        // The old component compares equal to null through Unity's equality, while its GameObject
        // is still alive.
        Assert.True(first == null);
        Assert.True(first.gameObject != null, "the default destroys the component only");

        SceneManager.LoadScene("B");
        EngineHost.Step();
        Assert.Same(second, Kept.Instance);
    }

    [Fact]
    public void IgnoreModeKeepsTheFirstDestroysTheNewObjectAndDiesWithItsScene()
    {
        EngineHost.RegisterScene("A", () => Add<SceneOnly>("First"));
        EngineHost.RegisterScene("B", null);
        EngineHost.Start();
        var first = SceneOnly.Instance;

        var second = Add<SceneOnly>("Second");
        EngineHost.Step();
        Assert.Same(first, SceneOnly.Instance);
        // The second instance was destroyed along with its GameObject, so Find can no longer reach
        // it.
        Assert.True(second == null);
        Assert.Null(GameObject.Find("Second"));

        SceneManager.LoadScene("B");
        EngineHost.Step();
        Assert.Null(SceneOnly.Instance);
    }

    [Fact]
    public void AutoInitializedSingletonsExistBeforeTheFirstSceneAndLastAcrossLoads()
    {
        bool seen = false;
        // The callback runs while scene A loads, so seen records whether AppVersion and Device
        // already existed at that moment.
        EngineHost.RegisterScene("A", () => seen = AppVersion.Instance != null && Device.Instance != null);
        EngineHost.RegisterScene("B", null);
        EngineHost.Start();
        SceneManager.LoadScene("B");
        EngineHost.Step();

        Assert.True(seen);
        Assert.NotNull(AnalyticsTime.Instance);
    }
}
