/*
 * Checks the menus around the game loop: the level marks on the home screen and win menu, the
 * world and style pop-ups, the path from Go to Start, the lose menu's world progress, and the boss
 * sign. A last test builds the integration-checker panel by hand with GameScene.Child and wires
 * its private fields with GameScene.Set.
 */
using System.Linq;
using DalbeNix.MayoManager.IntegrationCheckers;
using DalbeNix.Menus;
using Game;
using Menus;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameMenusTests : GameTest
{
    /// <summary>
    /// Program.Marks gives one mark per level of the current world, joined here with spaces.
    /// </summary>
    private static string Marks(string menu) => string.Join(" ", Program.Marks(MenuManager.Instance.GetMenu(menu)));

    [Fact]
    public void EachLevelsHomeScreenAndWinMenuMarkTheLevelsOfItsWorldOneHundredApart()
    {
        // The three level displays of world 1 sit 100 apart, starting at an x of 50.
        Assert.Equal(new[] { 50f, 150f, 250f }, MenuManager.Instance.GetMenu("HomeScreenMenu").GetComponentsInChildren<LevelDisplay>()
            .Select(m => ((RectTransform)m.transform).anchoredPosition.x));
        Assert.True(GameObject.Find("HomeScreenMenu/Body/NewStyleLabel").activeSelf);
        // Each win moves the A one place right and turns the places before it into C. World 2 has
        // two levels, so its marks restart with two entries.
        foreach (var (level, marks) in new[] { (1, "A U* U"), (2, "C A U"), (3, "C C A"), (4, "A U"), (5, "C A") })
        {
            Assert.Equal(marks, Marks("HomeScreenMenu"));
            Enter();
            GameManager.Instance.EndGame(_victory: true, _instant: true);
            EngineHost.Advance(0.5f);
            // The win menu names the level just won and shows the same marks the home screen
            // showed before the win.
            Assert.Equal(("Level " + level, marks), (TextOf("WinMenu/Body/LevelText"), Marks("WinMenu")));
            Click("Next");
        }
    }

    [Fact]
    public void EachLoadOpensTheHomeScreenWithItsNewWorldThenItsNewStyleAndGoLeadsToTheStartMenu()
    {
        StartAtLevel(3);
        Assert.Equal(new[] { "StartMenu", "HomeScreenMenu" }, ShownMenus());
        // Level index 3 is the first level of world 2, so the world pop-up shows first and Go
        // stays hidden until the pop-ups are closed.
        Assert.Equal(("World 2", "Temple"), (TextOf("WorldNumber"), TextOf("WorldPopup/WorldName")));
        Assert.False(GameObject.Find("Go"));

        Click("OK");
        // Closing the world pop-up opens the style pop-up, which names the style and its three
        // attacks.
        Assert.Equal("Crane", TextOf("StyleName"));
        Assert.Equal(new[] { "Punch", "Kick", "Uppercut" }, new[] { 1, 2, 3 }.Select(i => TextOf("AttackName " + i)));
        Click("Claim");
        Click("Go");
        Assert.Contains(MenuIndex.CHOOSE_LVL_MENU.ToString(), ShownMenus());
        Click("Play");
        Assert.Equal(new[] { "StartMenu" }, ShownMenus());
        Click("Start");
        Assert.Equal(new[] { "GameUI" }, ShownMenus());
    }

    [Fact]
    public void TheLoseMenuShowsTheWorldOfTheLevelLostAndHowFarThePlayerCameThroughIt()
    {
        StartAtLevel(4);
        Enter();
        GameManager.Instance.EndGame(_victory: false, _instant: true);
        EngineHost.Advance(0.5f);
        // Level index 4 is the second level of world 2, and the lose menu's progress bar stands at
        // half for it.
        Assert.Equal(("World 2", "Next World"), (TextOf("LooseMenu/Body/LevelText"), TextOf("ProgressText")));
        Assert.Equal(0.5f, GameObject.Find("LooseMenu/Body/Progress").GetComponent<Slider>().value);
    }

    [Fact]
    public void StartMenuSignsABossAndGameUiShowsTutorialAndInputs()
    {
        StartAtLevel(2);
        // Level index 2 is marked as a boss fight on the start menu, and its opponent is Master
        // Sho.
        Assert.True(GameObject.Find("StartMenu/Body/BossFight").activeSelf);
        Click("Start");
        var gameUI = MenuManager.Instance.GetMenu<GameUI>();
        gameUI.ShowTuto(true);
        gameUI.ToggleInputs(false);
        Assert.Equal(("Master Sho", true, false), (TextOf("OpponentName"), gameUI.tutoBG.activeSelf, gameUI.inputs.activeSelf));
    }

    [Fact]
    public void IntegrationPanelListsVersionLevelAndAdsAndRemovesThemOnClose()
    {
        var panel = GameScene.Child<Panel>(new GameObject("Canvas", typeof(RectTransform)).transform, "Checker");
        var title = GameScene.Child<Title>(panel.transform, "Title");
        var info = GameScene.Child<Info>(panel.transform, "Info");
        GameScene.Set(title, ("titleText", GameScene.Child<Text>(title.transform, "Text")));
        GameScene.Set(info, ("titleText", GameScene.Child<Text>(info.transform, "Name")), ("valueText", GameScene.Child<Text>(info.transform, "Value")));
        GameScene.Set(panel, ("defaultTitle", title), ("defaultInfo", info));
        // The panel starts inactive, so the SetActive(true) call that follows is what fills it
        // with rows.
        panel.gameObject.SetActive(false);

        panel.SetActive(true);
        var rows = Object.FindObjectsOfType<Text>().Select(t => t.text).ToList();
        Assert.Contains("[ 1.0.0 ]", rows);
        Assert.Contains("Current Level", rows);
        Assert.Contains("Interstitial", rows);
        Assert.NotNull(panel.transform.Find("vlgDebug02/titleOrigin"));

        panel.SetActive(false);
        EngineHost.Step();
        // After closing and one Step, only the default Info and Title templates remain under the
        // panel.
        Assert.Equal((1, 1), (panel.GetComponentsInChildren<Info>(true).Length, panel.GetComponentsInChildren<Title>(true).Length));
    }
}
