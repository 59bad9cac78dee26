/*
 * Puts the save system through its example classes, writing JSON files into the per-test data
 * folder that EngineTest creates and deletes. One test saves through ExampleSaveManager, restarts
 * the engine while keeping the files, and compares the line the new manager logs. The other tests
 * call SaveManager directly to check the default made when no file exists, the time stamp added on
 * Save, LoadTo and deletion.
 */
using System.IO;
using DalbeNix.Core.Save;
using DalbeNix.Core.Save.Examples;
using UnityEngine;
using Xunit;

public class SaveTests : EngineTest
{
    /// <summary>
    /// Every test has its own data folder, so sharing this file name carries no file from one test
    /// to another.
    /// </summary>
    private const string File = "ExampleSave.json";

    [Fact]
    public void ExampleDataGoesThroughASaveAndALoadUnchanged()
    {
        var manager = Add<ExampleSaveManager>("Saves");
        EngineHost.Step();
        manager.ChangeAndSave();
        // After Restart, a new manager loads on its first step and logs its data, so an equal last
        // log line shows the data came back unchanged.
        string shown = Log[^1];

        Restart();
        Add<ExampleSaveManager>("Saves");
        EngineHost.Step();

        Assert.Equal(shown, Log[^1]);
        Assert.Contains(ExampleSaveManager.examplePlayerName, shown);
    }

    [Fact]
    public void LoadWithoutAFileMakesTheDefaultAndSaveStampsTheTime()
    {
        // With no file present, Load builds the default data (placeholder name, three levels, no
        // date) and logs that it created a game.
        var data = (ExampleSaveData)SaveManager<ExampleSaveData>.Load(File);
        Assert.Equal(ExampleSaveManager.placeholderPlayerName, data.playerName);
        Assert.Equal(3, data.levels.Count);
        Assert.Null(data.dateTime);
        Assert.Contains("[SaveManager] Saved Data Not Found! Game created!", Log);

        SaveManager<ExampleSaveData>.Save(data, File);
        Assert.NotNull(data.dateTime);
        Assert.True(SerializationManager.FileExists(File));
    }

    [Fact]
    public void LoadToFillsAnObjectAndDeleteRemovesTheFile()
    {
        var saved = new ExampleSaveData().CreateDefault();
        saved.ChangeData();
        SaveManager<ExampleSaveData>.Save(saved, File);

        var target = new ExampleSaveData();
        // LoadTo fills an existing object and returns true when the file exists; after the file is
        // deleted it returns false.
        Assert.True(SaveManager<ExampleSaveData>.LoadTo(target, File));
        Assert.Equal((saved.score, saved.levels[1].duration), (target.score, target.levels[1].duration));

        SaveManager<ExampleSaveData>.DeleteSaveFile(File);
        Assert.False(System.IO.File.Exists(SerializationManager.FilePath(File)));
        Assert.False(SaveManager<ExampleSaveData>.LoadTo(target, File));
    }
}
