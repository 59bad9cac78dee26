using Game;
using Menus;
using DalbeNix.LevelManager;
using DalbeNix.Menus;
using UnityEngine;
using Xunit;

public class GameLoopTests : GameTest
{
    [Fact]
    public void AWonLevelIsSavedAndTheNextOneLoadsEvenAfterARestartOfTheProgram()
    {
        Assert.Equal(new[] { "StartMenu" }, ShownMenus());
        Click("Start");
        Assert.Equal(new[] { "GameUI" }, ShownMenus());
        Assert.Equal(("Level 1", "Ryo"), (TextOf("LevelText"), TextOf("OpponentName")));
        Assert.Contains(Log, line => line.StartsWith("World Tutorial Level 0.multiplication:"));

        GameManager.Instance.EndGame(_victory: true, _instant: true);
        EngineHost.Advance(0.5f);
        Assert.Contains("WinMenu", ShownMenus());
        Assert.False(GameObject.Find("HUD"));
        Click("Next");

        Assert.Equal(new[] { "StartMenu" }, ShownMenus());
        Assert.Contains(Log, line => line.StartsWith("Progression time:"));
        Relaunch();
        Click("Start");
        Assert.Equal(("Level 2", "Kenji"), (TextOf("LevelText"), TextOf("OpponentName")));
    }

    [Fact]
    public void ALevelTimesOutIntoTheRestartTransitionAndLoadsAgain()
    {
        WinLooseManager.Instance.endDelay = 2f;
        Click("Start");
        EngineHost.Advance(WinLooseManager.Instance.endDelay + 0.6f);
        Assert.Contains(MenuManager.Instance.GetMenu<TransitionRestartLevel>(), MenuManager.Instance.DisplayedMenus);
        EngineHost.Advance(0.5f);
        Assert.Equal(new[] { "StartMenu" }, ShownMenus());
        Assert.Equal(0, GameManager.Instance.PlayerLevel);
    }

    [Fact]
    public void RestartWorksOnlyWhileALevelRunsAndOpensTheLoseMenu()
    {
        GameManager.Instance.RestartLevel();
        EngineHost.Step();
        Assert.Equal(new[] { "StartMenu" }, ShownMenus());

        Click("Start");
        Click("Restart");
        Assert.Equal(new[] { "StartMenu" }, ShownMenus());
        Assert.Contains(Log, line => line.StartsWith("Progression time:"));
    }

    [Fact]
    public void ADelayedWinGoesThroughTheNextLevelTransitionAndALossThroughTheLoseMenu()
    {
        Click("Start");
        GameManager.Instance.EndGame(_victory: true);
        EngineHost.Advance(WinLooseManager.Instance.endDelay + 1.1f);
        Assert.Contains(MenuManager.Instance.GetMenu<TransitionNextLevel>(), MenuManager.Instance.DisplayedMenus);

        EngineHost.Advance(0.5f);
        Click("Start");
        GameManager.Instance.EndGame(_victory: false, _instant: true);
        EngineHost.Advance(0.5f);
        Assert.Contains("LooseMenu", ShownMenus());
        Assert.False(GameObject.Find("Restart"));
        Click("Retry");
        Assert.Equal(new[] { "StartMenu" }, ShownMenus());
    }

    [Fact]
    public void ResetLevelPicksTheConfigAfterTheScenesReload()
    {
        GameManager.Instance.ResetLevel(2);
        EngineHost.Advance(0.5f);
        Click("Start");
        Assert.Equal("Lin", TextOf("OpponentName"));
        Game.Level.ResetLevel(0);
    }
}
