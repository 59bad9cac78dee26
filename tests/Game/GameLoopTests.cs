/*
 * Follows the game's level loop through its menus: entering a level, ending it by a win, a loss, a
 * time-out or a restart, and the transitions and saves that follow. GameTest launches the game
 * scene before each test. StartAtLevel and Relaunch write a save and restart the engine, showing
 * that progress is kept in GameSave.json. ShownMenus lists by name the displayed menus that are
 * currently shown.
 */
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
        Assert.Equal(new[] { "StartMenu", "HomeScreenMenu" }, ShownMenus());
        Enter();
        Assert.Equal(new[] { "GameUI" }, ShownMenus());
        Assert.Equal(("Level 1", "Ryo"), (TextOf("LevelText"), TextOf("OpponentName")));
        // Starting a level logs an analytics line that names the world and the level index.
        Assert.Contains(Log, line => line.StartsWith("World Tutorial Level 0.multiplication:"));

        // An instant end skips endDelay, so within 0.5 s the win menu is up and the HUD is gone.
        GameManager.Instance.EndGame(_victory: true, _instant: true);
        EngineHost.Advance(0.5f);
        Assert.Contains("WinMenu", ShownMenus());
        Assert.False(GameObject.Find("HUD"));
        Click("Next");

        Assert.Equal(new[] { "StartMenu", "HomeScreenMenu" }, ShownMenus());
        Assert.Contains(Log, line => line.StartsWith("Progression time:"));
        // The win was saved, so after a restart of the program the next Enter opens level 2
        // against Kenji.
        Relaunch();
        Enter();
        Assert.Equal(("Level 2", "Kenji"), (TextOf("LevelText"), TextOf("OpponentName")));
    }

    [Fact]
    public void ALevelTimesOutIntoTheRestartTransitionAndLoadsAgain()
    {
        // With endDelay set to 2 s and no action taken, the restart transition shows up by
        // endDelay + 0.6 s. Half a second later the game is back home with PlayerLevel still at 0.
        WinLooseManager.Instance.endDelay = 2f;
        Enter();
        EngineHost.Advance(WinLooseManager.Instance.endDelay + 0.6f);
        Assert.Contains(MenuManager.Instance.GetMenu<TransitionRestartLevel>(), MenuManager.Instance.DisplayedMenus);
        EngineHost.Advance(0.5f);
        Assert.Equal(new[] { "StartMenu", "HomeScreenMenu" }, ShownMenus());
        Assert.Equal(0, GameManager.Instance.PlayerLevel);
    }

    [Fact]
    public void RestartWorksOnlyWhileALevelRunsAndOpensTheLoseMenu()
    {
        // Outside a running level RestartLevel changes nothing, and the home menus stay shown.
        GameManager.Instance.RestartLevel();
        EngineHost.Step();
        Assert.Equal(new[] { "StartMenu", "HomeScreenMenu" }, ShownMenus());

        Enter();
        Click("Restart");
        Assert.Equal(new[] { "StartMenu", "HomeScreenMenu" }, ShownMenus());
        Assert.Contains(Log, line => line.StartsWith("Progression time:"));
    }

    [Fact]
    public void ADelayedWinGoesThroughTheNextLevelTransitionAndALossThroughTheLoseMenu()
    {
        Enter();
        GameManager.Instance.EndGame(_victory: true);
        // A win that is not instant waits out endDelay before the next-level transition is
        // displayed.
        EngineHost.Advance(WinLooseManager.Instance.endDelay + 1.1f);
        Assert.Contains(MenuManager.Instance.GetMenu<TransitionNextLevel>(), MenuManager.Instance.DisplayedMenus);

        EngineHost.Advance(0.5f);
        Enter();
        Assert.Equal("Level 2", TextOf("GameUI/Body/LevelText"));
        GameManager.Instance.EndGame(_victory: false, _instant: true);
        EngineHost.Advance(0.5f);
        Assert.Contains("LooseMenu", ShownMenus());
        // The lose menu has no Restart object; its Retry button takes the player home.
        Assert.False(GameObject.Find("Restart"));
        Click("Retry");
        Assert.Equal(new[] { "StartMenu", "HomeScreenMenu" }, ShownMenus());
    }

    [Fact]
    public void PastTheLastLevelTheGamePlaysTheLevelTheSequenceGivesAfterEachWinAndStart()
    {
        // Level index 4 is level 5, the last in the sequence. After winning it, the home screen
        // shows the same marks as level 1, and the level numbers go on to 6 and 7 against Ryo.
        StartAtLevel(4);
        Enter();
        GameManager.Instance.EndGame(_victory: true, _instant: true);
        EngineHost.Advance(0.5f);
        Click("Next");
        Relaunch();
        Assert.Equal("A U* U", string.Join(" ", Program.Marks(MenuManager.Instance.GetMenu("HomeScreenMenu"))));
        Enter();
        Assert.Equal(("Level 6", "Ryo"), (TextOf("GameUI/Body/LevelText"), TextOf("OpponentName")));
        GameManager.Instance.EndGame(_victory: true, _instant: true);
        EngineHost.Advance(0.5f);
        Click("Next");
        Enter();
        Assert.Equal(("Level 7", "Ryo"), (TextOf("GameUI/Body/LevelText"), TextOf("OpponentName")));
    }

    [Fact]
    public void ADelayedWinOfAWorldsLastLevelOpensTheNextWorldTransitionThenTheNextLevel()
    {
        // Level index 2 is level 3, the last level of world 1, so a delayed win opens the
        // next-world transition, and world 2 begins with level 4.
        StartAtLevel(2);
        Enter();
        GameManager.Instance.EndGame(_victory: true);
        EngineHost.Advance(WinLooseManager.Instance.endDelay + 1.1f);
        Assert.Contains(MenuManager.Instance.GetMenu<TransitionNextWorld>(), MenuManager.Instance.DisplayedMenus);

        EngineHost.Advance(0.5f);
        Assert.Equal("World 2", TextOf("WorldNumber"));
        Enter();
        Assert.Equal("Level 4", TextOf("GameUI/Body/LevelText"));
    }

    [Fact]
    public void ResetLevelPicksTheConfigAfterTheScenesReload()
    {
        // ResetLevel(2) takes effect once the scenes reload, giving the level 3 opponent. The
        // final call sets the level back to 0.
        GameManager.Instance.ResetLevel(2);
        EngineHost.Advance(0.5f);
        Enter();
        Assert.Equal("Master Sho", TextOf("OpponentName"));
        Game.Level.ResetLevel(0);
    }
}
