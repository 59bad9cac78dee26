using System;
using System.Collections.Generic;
using DalbeNix.LevelManager;
using DalbeNix.LevelManager.Example;
using DalbeNix.LevelManager.Levels;
using DalbeNix.LevelManager.Levels.LevelSequences;
using DalbeNix.LevelManager.Levels.Prefabs;
using DalbeNix.MayoManager;
using DalbeNix.Menus;
using DalbeNix.Menus.Transitions;
using Game;
using Menus;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Level = Game.Level;

/// <summary>
/// The game scene and its assets, made in code as the Unity scene and its prefabs hold them: the
/// managers, the menus and two worlds of levels (3 and 2) with their configs.
/// </summary>
public static class GameScene
{
    public const string Name = "Game";

    private static LevelSequenceByWorld sequence;
    private static LevelConfig[] configs;
    private static Transition fadeIn, fadeOut;
    private static MenuList menuList;
    private static LevelDisplay levelDisplay;

    /// <summary>Makes the assets and registers the scene (build index 0).</summary>
    public static void Register()
    {
        var attacks = new[] { Attack("Punch", Color.red), Attack("Kick", Color.blue), Attack("Uppercut", Color.yellow) };
        string[] opponents = { "Ryo", "Kenji", "Master Sho", "Lin", "Grand Master" };
        var datas = new List<LevelData>();
        configs = new LevelConfig[opponents.Length];
        for (int i = 0; i < opponents.Length; i++)
        {
            var prefab = EngineHost.Prefab("Arena " + (i + 1), go => go.AddComponent<PrefabLevelExample>());
            datas.Add(EngineHost.Asset<PrefabLevelData>("Level " + (i + 1), d => Set(d, ("m_levelRef", prefab.GetComponent<PrefabLevelExample>()), ("m_id", "level_" + (i + 1)))));
            configs[i] = EngineHost.Asset<LevelConfig>("Config " + (i + 1), c =>
            {
                c.level = prefab.GetComponent<PrefabLevelExample>();
                c.opponentName = opponents[i];
                c.playerAttacks = new List<Attack>(attacks[..Math.Min(3, i + 2)]);
                c.opponentAttacks = new List<Attack>(attacks[..2]);
                c.boss = i == 2 || i == 4;
                c.newStyle = i == 1 || i == 3;
                c.styleName = i == 1 ? "Tiger" : "Crane";
            });
        }
        sequence = EngineHost.Asset<LevelSequenceByWorld>("Worlds", s => Set(s, ("m_defaultlevel", datas[0]),
            ("m_worlds", new List<LevelSequenceByWorld.World> { World("Dojo", datas.GetRange(0, 3)), World("Temple", datas.GetRange(3, 2)) })));

        fadeIn = Fade("Fade In", 0f, 1f);
        fadeOut = Fade("Fade Out", 1f, 0f);
        menuList = EngineHost.Asset<MenuList>("Menus", l => Set(l, ("menus", new List<DalbeNix.Menus.Menu>
        {
            EngineHost.Prefab(MenuIndex.CHOOSE_LVL_MENU.ToString(), go => { go.AddComponent<DalbeNix.Menus.Menu>(); Body(go); }).GetComponent<DalbeNix.Menus.Menu>()
        })));
        levelDisplay = EngineHost.Prefab("Mark", go =>
        {
            go.AddComponent<RectTransform>();
            Set(go.AddComponent<LevelDisplay>(), ("levelMark", go.AddComponent<Image>()), ("newStyleIcon", Child<Image>(go.transform, "NewStyle")),
                ("animator", go.AddComponent<Animator>()), ("competedLevelColor", Color.green), ("activeLevelColor", Color.yellow), ("uncompetedLevelColor", Color.gray));
        }).GetComponent<LevelDisplay>();

        EngineHost.RegisterScene(Name, Build);
    }

    private static void Build()
    {
        Set(new GameObject("LevelManager").AddComponent<LevelManager>(), ("m_levelSequence", sequence));
        Set(new GameObject("MenuManager").AddComponent<MenuManager>(), ("transitionIn", fadeIn), ("transitionOut", fadeOut), ("menuList", menuList));
        Set(new GameObject("GameManager").AddComponent<Game.GameManager>(), ("standalone", false));
        new GameObject("InputManager").AddComponent<InputManager>();
        new GameObject("WinLooseManager").AddComponent<WinLooseManager>().endDelay = 30f;
        new GameObject("HUD").AddComponent<HUD>();
        Set(new GameObject("Advertisement").AddComponent<Advertisement>(), ("_showAdsEvery", 30000), ("showBannerRetryEvery", 5f), ("showBannerRetryMax", 3f));
        Set(new GameObject("Level").AddComponent<Level>(), ("levelConfigs", configs));

        var start = Menu<StartMenu>("StartMenu", out var body);
        start.startButton = Button(body, "Start", start.EnterGame);
        start.bossFightSign = Child<Image>(body, "BossFight").gameObject;

        var gameUI = Menu<GameUI>("GameUI", out body);
        Set(gameUI, ("currentLevelText", Text(body, "LevelText")), ("opponentName", Text(body, "OpponentName")));
        gameUI.restartButton = Button(body, "Restart", gameUI.Reload);
        gameUI.tutoBG = Child<Image>(body, "Tutorial").gameObject;
        gameUI.inputs = Child<RectTransform>(body, "Inputs").gameObject;
        gameUI.fightInputs = Child<RectTransform>(body, "FightInputs").gameObject;
        gameUI.PlayerSlider = Child<Slider>(body, "PlayerHP");
        gameUI.OpponentSlider = Child<Slider>(body, "OpponentHP");
        gameUI.combotext = Text(body, "Combo");
        gameUI.ComboAnimator = gameUI.combotext.gameObject.AddComponent<Animator>();
        gameUI.newStyle = Child<Image>(body, "NewStyle").gameObject;

        var win = Menu<WinMenu>("WinMenu", out body);
        Set(win, ("currentLevelText", Text(body, "LevelText")), ("levelBar", Bar(body, true)), ("delayTransitionToNextWorld", 1f), ("delayTransitionToNextLevel", 1f));
        Button(body, "Next", win.Next);

        var loose = Menu<LooseMenu>("LooseMenu", out body);
        Set(loose, ("currentLevelText", Text(body, "LevelText")), ("currentLevelTextProgressBar", Text(body, "ProgressText")),
            ("distancePercentageText", Text(body, "Distance")), ("distanceRatioSlider", Child<Slider>(body, "Progress")));
        loose.delayTransitionToRestart = 1f;
        Button(body, "Retry", loose.Reload);

        var home = Menu<HomeScreenMenu>("HomeScreenMenu", out body);
        var popupWorld = Child<RectTransform>(body, "WorldPopup");
        var popupStyle = Child<RectTransform>(body, "StylePopup");
        Button(popupWorld, "OK", () => popupWorld.gameObject.SetActive(false));
        var items = new List<AttackItem>();
        for (int i = 0; i < 3; i++)
            items.Add(Set(Child<AttackItem>(popupStyle, "Attack " + (i + 1)), ("icon", Child<Image>(popupStyle, "Icon " + (i + 1))),
                ("attackName", Text(popupStyle, "AttackName " + (i + 1))), ("colorBG", Child<Image>(popupStyle, "Color " + (i + 1)))));
        Set(home, ("worldNumber", Text(body, "WorldNumber")), ("worldName", Text(body, "WorldName")), ("worldImage", Child<Image>(body, "WorldImage")),
            ("bar", Bar(body, false)), ("popupWorld", popupWorld.gameObject), ("popupStyle", popupStyle.gameObject), ("items", items),
            ("claimButton", Button(popupStyle, "Claim", () => popupStyle.gameObject.SetActive(false)).gameObject),
            ("goButton", Button(body, "Go", home.Close).gameObject), ("StyleName", Text(popupStyle, "StyleName")),
            ("worldNamePopup", Text(popupWorld, "WorldName")), ("worldImagePopup", Child<Image>(popupWorld, "WorldImage")));

        Menu<TransitionNextWorld>("TransitionNextWorld", out _);
        Menu<TransitionNextLevel>("TransitionNextLevel", out _);
        Menu<TransitionRestartLevel>("TransitionRestartLevel", out _);
    }

    private static Attack Attack(string name, Color color) =>
        EngineHost.Asset<Attack>(name, a => { a.AttackName = name; a.buttonColor = color; a.icon = Sprite(name); });

    private static Sprite Sprite(string name)
    {
        var sprite = UnityEngine.Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        sprite.name = name;
        return sprite;
    }

    private static LevelSequenceByWorld.World World(string name, List<LevelData> levels)
    {
        var world = new LevelSequenceByWorld.World { worldName = name, worldIcon = Sprite(name) };
        Set(world, ("m_levels", levels));
        return world;
    }

    private static Fade Fade(string name, float from, float to) =>
        EngineHost.Asset<Fade>(name, f => Set(f, ("_duration", 0.3f), ("_fromAlpha", from), ("_toAlpha", to), ("_curve", AnimationCurve.Linear(0, 0, 1, 1))));

    private static LevelBar Bar(Transform parent, bool winScreen)
    {
        var bar = Child<LevelBar>(parent, "LevelBar");
        return Set(bar, ("LevelDisplayPrefab", levelDisplay), ("winScreen", winScreen), ("bossIcon", Child<Image>(parent, "BossIcon")),
            ("newStyleLabel", Child<Image>(parent, "NewStyleLabel").gameObject));
    }

    /// <summary>A menu and its body, the part its transitions animate.</summary>
    public static T Menu<T>(string name, out Transform body) where T : DalbeNix.Menus.Menu
    {
        var menu = new GameObject(name, typeof(RectTransform)).AddComponent<T>();
        body = Body(menu.gameObject);
        return menu;
    }

    private static Transform Body(GameObject menu) => Child<Body>(menu.transform, "Body").transform;

    public static T Child<T>(Transform parent, string name) where T : Component
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    public static TextMeshProUGUI Text(Transform parent, string name) => Child<TextMeshProUGUI>(parent, name);

    public static Button Button(Transform parent, string name, UnityAction onClick)
    {
        var button = Child<Button>(parent, name);
        button.onClick.AddListener(onClick);
        return button;
    }

    public static T Set<T>(T target, params (string field, object value)[] fields)
    {
        foreach (var (field, value) in fields) EngineHost.Set(target, field, value);
        return target;
    }
}
