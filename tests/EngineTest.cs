using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: a fresh engine with its own persistent data folder, and the Debug log.
/// </summary>
public abstract class EngineTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();
    private readonly string dataPath = Path.Combine(Path.GetTempPath(), "engine-tests", Guid.NewGuid().ToString("N"));

    protected EngineTest()
    {
        EngineHost.EchoLog = false;
        EngineHost.PersistentDataPath = dataPath;
        EngineHost.Reset();
        Application.logMessageReceived += (message, trace, type) => Log.Add(type == LogType.Log ? message : $"[{type}] {message}");
    }

    /// <summary>A restart of the program: everything goes but the saved files.</summary>
    protected void Restart()
    {
        EngineHost.Reset();
        Application.logMessageReceived += (message, trace, type) => Log.Add(type == LogType.Log ? message : $"[{type}] {message}");
    }

    protected static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    public virtual void Dispose()
    {
        EngineHost.Reset();
        Assert.DoesNotContain(Log, line => line.StartsWith("[Exception]"));
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }
}
