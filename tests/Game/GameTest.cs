using System.Linq;
using DalbeNix.Core.Save;
using DalbeNix.Menus;
using Game;
using TMPro;
using UnityEngine;

/// <summary>
/// Base of the game tests: the host's game scene, started as the program starts it.
/// </summary>
public abstract class GameTest : EngineTest
{
    protected GameTest()
    {
        Launch();
    }

    /// <summary>The program starts: the scene loads and its level with it.</summary>
    protected void Launch()
    {
        GameScene.Register();
        EngineHost.Start();
        EngineHost.Advance(0.5f);
    }

    protected void Relaunch()
    {
        Restart();
        Launch();
    }

    /// <summary>A start of the program with a save at that level index.</summary>
    protected void StartAtLevel(int level)
    {
        SaveManager<GameSaveData>.Save(new GameSaveData { level = level }, "GameSave.json");
        Relaunch();
    }

    protected static string[] ShownMenus() =>
        MenuManager.Instance.DisplayedMenus.Where(m => m.IsShown).Select(m => m.name).ToArray();

    protected static string TextOf(string objectName) => GameObject.Find(objectName).GetComponent<TMP_Text>().text;

    protected static void Click(string objectName)
    {
        EngineHost.Click(objectName);
        EngineHost.Advance(0.5f);
    }

    /// <summary>The player leaves the home screen (its pop-ups, Go, then Play in the level choice) and starts the level.</summary>
    protected static void Enter()
    {
        foreach (var button in new[] { "OK", "Claim", "Go", "Play", "Start" })
            Click(button);
    }
}
