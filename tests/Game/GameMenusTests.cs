using System.Linq;
using DalbeNix.Core.Save;
using DalbeNix.MayoManager.IntegrationCheckers;
using DalbeNix.Menus;
using Game;
using Menus;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameMenusTests : GameTest
{
    private void StartAtLevel(int level)
    {
        SaveManager<GameSaveData>.Save(new GameSaveData { level = level }, "GameSave.json");
        Relaunch();
    }

    private static string[] Marks(string menu) => MenuManager.Instance.GetMenu(menu).GetComponentsInChildren<LevelDisplay>()
        .Select(m => $"{m.GetComponent<Image>().color == Color.yellow}{m.transform.Find("NewStyle").gameObject.activeSelf}@{((RectTransform)m.transform).anchoredPosition.x}").ToArray();

    [Fact]
    public void LevelBarsMarkTheWorldsLevelsOneHundredApartWithTheirStyles()
    {
        MenuManager.Instance.GetMenu<HomeScreenMenu>().Show();
        EngineHost.Advance(0.5f);
        Assert.Equal(new[] { "TrueFalse@50", "FalseTrue@150", "FalseFalse@250" }, Marks("HomeScreenMenu"));
        Assert.True(GameObject.Find("HomeScreenMenu/Body/NewStyleLabel").activeSelf);

        GameManager.Instance.EndGame(_victory: true, _instant: true);
        EngineHost.Advance(0.5f);
        Assert.Equal(new[] { 50f, 150f, 250f, 350f }, MenuManager.Instance.GetMenu("WinMenu").GetComponentsInChildren<LevelDisplay>()
            .Select(m => ((RectTransform)m.transform).anchoredPosition.x));
        Assert.Equal("Level 1", MenuManager.Instance.GetMenu("WinMenu").GetComponentInChildren<TMP_Text>().text);
    }

    [Fact]
    public void HomeScreenShowsANewWorldThenItsNewStyleThenClosesToTheLevelChoice()
    {
        StartAtLevel(3);
        MenuManager.Instance.GetMenu<HomeScreenMenu>().Show();
        EngineHost.Advance(0.5f);
        Assert.Equal(("World 2", "Temple"), (TextOf("WorldNumber"), TextOf("WorldPopup/WorldName")));

        Click("OK");
        Assert.Equal("Crane", TextOf("StyleName"));
        Assert.Equal(new[] { "Punch", "Kick", "Uppercut" }, new[] { 1, 2, 3 }.Select(i => TextOf("AttackName " + i)));
        Click("Claim");
        Click("Go");
        Assert.Contains(MenuIndex.CHOOSE_LVL_MENU.ToString(), ShownMenus());
    }

    [Fact]
    public void StartMenuSignsABossAndGameUiShowsTutorialAndInputs()
    {
        StartAtLevel(2);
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
        panel.gameObject.SetActive(false);

        panel.SetActive(true);
        var rows = Object.FindObjectsOfType<Text>().Select(t => t.text).ToList();
        Assert.Contains("[ 1.0.0 ]", rows);
        Assert.Contains("Current Level", rows);
        Assert.Contains("Interstitial", rows);
        Assert.NotNull(panel.transform.Find("vlgDebug02/titleOrigin"));

        panel.SetActive(false);
        EngineHost.Step();
        Assert.Equal((1, 1), (panel.GetComponentsInChildren<Info>(true).Length, panel.GetComponentsInChildren<Title>(true).Length));
    }
}
