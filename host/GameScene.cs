/*
 * Builds the game's scene and its assets in code. Register must run first. It creates the attacks,
 * the effect and button prefabs, five arenas with one level data and one config each, the
 * two-world sequence, the fades, the menu list and the level mark, keeps them in static fields,
 * and hands Build to EngineHost under Name. Build then makes the manager objects and every menu
 * from those fields. Fields are filled through Set, which passes each name and value pair to
 * EngineHost.Set.
 */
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
using RootMotion.Dynamics;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Level = Game.Level;

/// <summary>
/// The game scene and its assets, made in code as the Unity scene and its prefabs hold them: the
/// managers, the menus and two worlds of levels (3 and 2) with their configs; each level's arena
/// holds the two fighters.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Scene name paired with Build in the RegisterScene call.
    /// </summary>
    public const string Name = "Game";

    /// <summary>
    /// Made by Register and read by Build and by the Fighter and Bar helpers; as statics they stay
    /// null until Register has run.
    /// </summary>
    private static LevelSequenceByWorld sequence;
    private static LevelConfig[] configs;
    private static Transition fadeIn, fadeOut;
    private static MenuList menuList;
    private static LevelDisplay levelDisplay;
    private static GameObject hitFx, hadouken, attackButton, emptyButton;

    /// <summary>Makes the assets and registers the scene (build index 0).</summary>
    public static void Register()
    {
        // Order matters: player attacks are sliced from the front of this array, and non-boss
        // opponents take its first two, Punch and Kick. Only the Uppercut gets a jump of 3 and the
        // uppercut effect.
        var attacks = new[] { Attack("Punch", Color.red, 20f, 0.5f), Attack("Kick", Color.blue, 30f, 1.5f), Attack("Uppercut", Color.yellow, 40f, 3f, 3f, Game.Attack.AttackFx.UPPERCUT) };
        // Given only to boss opponents; its name also marks it as not offensive in Attack.
        var fireball = Attack("Hadouken", Color.white, 30f, 3f);
        // One arena, level data and config per name, so this array sets the count of five that the
        // world split below expects.
        string[] opponents = { "Ryo", "Kenji", "Master Sho", "Lin", "Grand Master" };
        // Both effect prefabs must exist before the loop calls Arena, since Fighter stores hitFx
        // and hands hadouken to each HadoSpawner.
        hitFx = EngineHost.Prefab("HitFx", go => go.AddComponent<ParticleSystem>());
        hadouken = EngineHost.Prefab("Hadouken", go =>
        {
            // The collider is a trigger sphere of radius 0.3, centred one unit up.
            var collider = go.AddComponent<SphereCollider>();
            (collider.isTrigger, collider.center, collider.radius) = (true, Vector3.up, 0.3f);
            Set(go.AddComponent<Hadouken>(), ("speed", 0.1f), ("collider", collider),
                ("HitPs", Fx(go.transform, "Hit")), ("MovePs", Fx(go.transform, "Move")));
        });
        attackButton = EngineHost.Prefab("AttackButton", go =>
        {
            var button = go.AddComponent<AttackButton>();
            (button.button, button.slider, button.tutoUi, button.OnDown) = (go.AddComponent<Button>(), Child<Slider>(go.transform, "Cooldown"), Child<Image>(go.transform, "TutoHand").gameObject, new UnityEvent());
            // Clicks go to OnTap; OnDown starts as an empty event.
            button.button.onClick.AddListener(button.OnTap);
            Set(button, ("icon", Child<Image>(go.transform, "Icon")), ("attackName", Text(go.transform, "Name")), ("colorBG", go.AddComponent<Image>()));
        });
        emptyButton = EngineHost.Prefab("EmptyButton", go => go.AddComponent<RectTransform>());
        var datas = new List<LevelData>();
        configs = new LevelConfig[opponents.Length];
        for (int i = 0; i < opponents.Length; i++)
        {
            // Levels 3 and 5 are boss fights.
            bool boss = i == 2 || i == 4;
            var prefab = Arena(i + 1, boss);
            // Ids run from level_1 to level_5, and each data points at its own arena's level
            // component.
            datas.Add(EngineHost.Asset<PrefabLevelData>("Level " + (i + 1), d => Set(d, ("m_levelRef", prefab.GetComponent<PrefabLevelExample>()), ("m_id", "level_" + (i + 1)))));
            configs[i] = EngineHost.Asset<LevelConfig>("Config " + (i + 1), c =>
            {
                c.level = prefab.GetComponent<PrefabLevelExample>();
                c.opponentName = opponents[i];
                // Takes Min(3, i + 2) attacks from the front: level 1 (i = 0) gets Punch and Kick,
                // and every later level gets all three.
                c.playerAttacks = new List<Attack>(attacks[..Math.Min(3, i + 2)]);
                // Bosses add the Hadouken to Punch and Kick, and other opponents keep Punch and
                // Kick. Opponent health climbs by 20 per level: 40, 60, 80, 100, 120.
                c.opponentAttacks = new List<Attack>(boss ? new[] { attacks[0], attacks[1], fireball } : attacks[..2]);
                (c.opponentHealth, c.opponentBaseDamage, c.opponentMinCD, c.opponentMaxCD) = (40f + 20f * i, 1.5f, 1f, 1.5f);
                c.boss = boss;
                // Levels 2 and 4 bring a new style; the style name is Tiger on level 2 and Crane
                // on every other level, level 4 included.
                c.newStyle = i == 1 || i == 3;
                c.styleName = i == 1 ? "Tiger" : "Crane";
            });
        }
        // Level 1 is the default. Dojo takes levels 1 to 3 and Temple levels 4 and 5, so
        // GetRange(3, 2) needs all five datas.
        sequence = EngineHost.Asset<LevelSequenceByWorld>("Worlds", s => Set(s, ("m_defaultlevel", datas[0]),
            ("m_worlds", new List<LevelSequenceByWorld.World> { World("Dojo", datas.GetRange(0, 3)), World("Temple", datas.GetRange(3, 2)) })));

        // Both fades last 0.3 s on a linear curve, one from alpha 0 to 1 and the other back.
        fadeIn = Fade("Fade In", 0f, 1f);
        fadeOut = Fade("Fade Out", 1f, 0f);
        menuList = EngineHost.Asset<MenuList>("Menus", l => Set(l, ("menus", new List<DalbeNix.Menus.Menu>
        {
            // The level choice: its Play leaves it and the home screen for the start menu below.
            EngineHost.Prefab(MenuIndex.CHOOSE_LVL_MENU.ToString(), go => { go.AddComponent<DalbeNix.Menus.Menu>(); Button(Body(go), "Play", () =>
            {
                var choice = DalbeNix.Menus.Menu.GetMenu(MenuIndex.CHOOSE_LVL_MENU);
                choice.Parent.Hide();
                choice.Hide();
            }); }).GetComponent<DalbeNix.Menus.Menu>()
        })));
        // Template for each mark of a level bar. Green, yellow and gray stand for completed,
        // active and upcoming levels, the colours Program.Marks reads back as C, A and U.
        levelDisplay = EngineHost.Prefab("Mark", go =>
        {
            go.AddComponent<RectTransform>();
            Set(go.AddComponent<LevelDisplay>(), ("levelMark", go.AddComponent<Image>()), ("newStyleIcon", Child<Image>(go.transform, "NewStyle")),
                ("animator", go.AddComponent<Animator>()), ("competedLevelColor", Color.green), ("activeLevelColor", Color.yellow), ("uncompetedLevelColor", Color.gray));
        }).GetComponent<LevelDisplay>();

        // Build is handed over here, not run; it relies on every static field set above.
        EngineHost.RegisterScene(Name, Build);
    }

    private static void Build()
    {
        // The managers are made before any menu; the level manager gets the two-world sequence.
        Set(new GameObject("LevelManager").AddComponent<LevelManager>(), ("m_levelSequence", sequence));
        Set(new GameObject("MenuManager").AddComponent<MenuManager>(), ("transitionIn", fadeIn), ("transitionOut", fadeOut), ("menuList", menuList));
        Set(new GameObject("GameManager").AddComponent<Game.GameManager>(), ("standalone", false));
        new GameObject("InputManager").AddComponent<InputManager>();
        new GameObject("WinLooseManager").AddComponent<WinLooseManager>().endDelay = 30f;
        new GameObject("HUD").AddComponent<HUD>();
        Set(new GameObject("Advertisement").AddComponent<Advertisement>(), ("_showAdsEvery", 30000), ("showBannerRetryEvery", 5f), ("showBannerRetryMax", 3f));
        // Config i belongs to level i + 1, in the order the loop in Register made them.
        Set(new GameObject("Level").AddComponent<Level>(), ("levelConfigs", configs));

        // Each Menu call returns the menu's body through body. That body is the parent of every
        // control added until the next Menu call replaces it.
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
        // The player's health bar runs up to 100.
        gameUI.PlayerSlider.maxValue = 100f;
        gameUI.OpponentSlider = Child<Slider>(body, "OpponentHP");
        gameUI.combotext = Text(body, "Combo");
        // The combo animator sits on the combo text's own object.
        gameUI.ComboAnimator = gameUI.combotext.gameObject.AddComponent<Animator>();
        gameUI.newStyle = Child<Image>(body, "NewStyle").gameObject;

        var win = Menu<WinMenu>("WinMenu", out body);
        // The win screen's bar is built with winScreen true, and the home screen's bar below with
        // false.
        Set(win, ("currentLevelText", Text(body, "LevelText")), ("levelBar", Bar(body, true)), ("delayTransitionToNextWorld", 1f), ("delayTransitionToNextLevel", 1f));
        Button(body, "Next", win.Next);

        var loose = Menu<LooseMenu>("LooseMenu", out body);
        Set(loose, ("currentLevelText", Text(body, "LevelText")), ("currentLevelTextProgressBar", Text(body, "ProgressText")),
            ("distancePercentageText", Text(body, "Distance")), ("distanceRatioSlider", Child<Slider>(body, "Progress")));
        loose.delayTransitionToRestart = 1f;
        Button(body, "Retry", loose.Reload);

        var home = Menu<HomeScreenMenu>("HomeScreenMenu", out body);
        // Both popups live inside the home body; OK closes the world popup, and Claim, below,
        // closes the style popup.
        var popupWorld = Child<RectTransform>(body, "WorldPopup");
        var popupStyle = Child<RectTransform>(body, "StylePopup");
        Button(popupWorld, "OK", () => popupWorld.gameObject.SetActive(false));
        var items = new List<AttackItem>();
        // Three attack slots, the most attacks a level gives the player. Each slot's icon, name
        // and colour are separate objects under the popup, not children of the slot.
        for (int i = 0; i < 3; i++)
            items.Add(Set(Child<AttackItem>(popupStyle, "Attack " + (i + 1)), ("icon", Child<Image>(popupStyle, "Icon " + (i + 1))),
                ("attackName", Text(popupStyle, "AttackName " + (i + 1))), ("colorBG", Child<Image>(popupStyle, "Color " + (i + 1)))));
        Set(home, ("worldNumber", Text(body, "WorldNumber")), ("worldName", Text(body, "WorldName")), ("worldImage", Child<Image>(body, "WorldImage")),
            ("bar", Bar(body, false)), ("popupWorld", popupWorld.gameObject), ("popupStyle", popupStyle.gameObject), ("items", items),
            ("claimButton", Button(popupStyle, "Claim", () => popupStyle.gameObject.SetActive(false)).gameObject),
            ("goButton", Button(body, "Go", home.Close).gameObject), ("StyleName", Text(popupStyle, "StyleName")),
            ("worldNamePopup", Text(popupWorld, "WorldName")), ("worldImagePopup", Child<Image>(popupWorld, "WorldImage")));

        // Fight input gets the attack button and empty button prefabs made in Register.
        Set(new GameObject("FightInput").AddComponent<FightInput>(), ("AttackButtonPrefab", attackButton.GetComponent<AttackButton>()), ("EmptyButtonPrefab", emptyButton));
        // With a null parent the camera sits at the scene root, 1.5 up and 4 back. Its gameplay
        // view is at its own origin and its finish view one unit to the right.
        var cam = Part(null, "FightCam", new Vector3(0f, 1.5f, -4f)).AddComponent<FightCam>();
        Set(cam, ("gameplayCam", Part(cam.transform, "GameplayCam", Vector3.zero).transform), ("finishCam", Part(cam.transform, "FinishCam", Vector3.right).transform));

        // The transition menus get no controls here, so their bodies are discarded.
        Menu<TransitionNextWorld>("TransitionNextWorld", out _);
        Menu<TransitionNextLevel>("TransitionNextLevel", out _);
        Menu<TransitionRestartLevel>("TransitionRestartLevel", out _);
    }

    /// <summary>An attack: a lunge of 0.2 over 0.3 s, then 0.4 s before the next move; the Hadouken is thrown, not struck.</summary>
    private static Attack Attack(string name, Color color, float damage, float coolDown, float jump = 0f, Attack.AttackFx fx = default) =>
        EngineHost.Asset<Attack>(name, a =>
        {
            (a.AttackName, a.buttonColor, a.icon, a.AnimatorTrigger, a.offensive) = (name, color, Sprite(name), name, name != "Hadouken");
            (a.damageFactor, a.coolDown, a.moveCoolDown, a.hMoove, a.hMoveDuration, a.jumpPower, a.Fx) = (damage, coolDown, 0.4f, 0.2f, 0.3f, jump, fx);
        });

    /// <summary>A level's arena: the player on the left facing right, the opponent (a boss or not) facing it.</summary>
    private static GameObject Arena(int number, bool boss) => EngineHost.Prefab("Arena " + number, go =>
    {
        go.AddComponent<PrefabLevelExample>();
        // The fighters stand 1.2 apart, at x = -0.6 and x = 0.6.
        Fighter player = Fighter(go.transform, "Player", -0.6f), opponent = Fighter(go.transform, "Opponent", 0.6f);
        (opponent.ai, opponent.tag) = (true, "Enemy");
        // Bosses get BossController and others EnemyController, each fed the opponent's Animator;
        // the MonoBehaviour type argument lets the two types share one conditional.
        Set<MonoBehaviour>(boss ? opponent.gameObject.AddComponent<BossController>() : opponent.gameObject.AddComponent<EnemyController>(), ("animator", opponent.GetComponent<Animator>()));
        // Each fighter references the other as its opponent.
        Set(player, ("opponent", opponent));
        Set(opponent, ("opponent", player));
    });

    /// <summary>A fighter with its hurt box (its body, 0.8 wide) and its hit box (its fist, 0.7 in front); its clips throw a Hadouken 0.3 s in.</summary>
    private static Fighter Fighter(Transform arena, string name, float x)
    {
        var go = Part(arena, name, new Vector3(x, 0f, 0f));
        // A yaw of 90 turns the left fighter's forward to +x, and -90 turns the right one's to -x,
        // so they face each other.
        go.transform.rotation = Quaternion.Euler(0f, x < 0f ? 90f : -90f, 0f);
        go.AddComponent<Animator>().AddEvent("Hadouken", 0.3f, "Spawn");
        go.AddComponent<HadoSpawner>().HadoPrefab = hadouken;
        var fighter = go.AddComponent<Fighter>();
        (fighter.puppetMaster, fighter._rigidbody, fighter.HitParticle) = (go.AddComponent<PuppetMaster>(), go.AddComponent<Rigidbody>(), hitFx);
        (fighter._rigidbody.useGravity, fighter._rigidbody.drag) = (false, 5f);
        fighter.Head = Part(go.transform, "Head", new Vector3(0f, 1.7f, 0f)).transform;
        // A solid 0.8 by 2 by 0.8 box centred 1 up, so it spans the body from the ground to height
        // 2.
        fighter.hurtBox = Box<HurtBox>(go.transform, "HurtBox", Vector3.zero, new Vector3(0.8f, 2f, 0.8f), false);
        fighter.hurtBox.fighter = fighter;
        // The fist sits 1 up and 0.7 ahead on the local forward axis. The hit box is a sibling
        // placed at the same local position, not a child of the hand, and bodyParent links it to
        // the hand.
        var hand = Part(go.transform, "Hand", new Vector3(0f, 1f, 0.7f)).transform;
        var hitBox = Box<HitBox>(go.transform, "HitBox", hand.localPosition, Vector3.one * 0.4f, true);
        hitBox.fighter = fighter;
        Set(hitBox, ("bodyParent", hand), ("knockBack", 1f));
        return Set(fighter, ("hurtDashRange", 0.4f), ("skinedMesh", Part(go.transform, "Mesh", Vector3.zero)), ("jumpFx", Fx(go.transform, "JumpFx")),
            ("dodgeFx", Fx(go.transform, "DodgeFx")), ("uppercutFx", Fx(go.transform, "UppercutFx")));
    }

    /// <summary>A box collider on its own object: a trigger (a hit box, off until an attack) or a solid body 1 up.</summary>
    private static T Box<T>(Transform parent, string name, Vector3 position, Vector3 size, bool trigger) where T : Component
    {
        // Trigger boxes are centred on their object and start disabled; solid boxes are centred
        // one unit up and start enabled.
        var box = Part(parent, name, position).AddComponent<BoxCollider>();
        (box.center, box.size, box.isTrigger, box.enabled) = (trigger ? Vector3.zero : Vector3.up, size, trigger, !trigger);
        return box.gameObject.AddComponent<T>();
    }

    private static ParticleSystem Fx(Transform parent, string name) => Part(parent, name, Vector3.zero).AddComponent<ParticleSystem>();

    /// <summary>An object of the 3D world at that local position.</summary>
    private static GameObject Part(Transform parent, string name, Vector3 position)
    {
        var go = new GameObject(name);
        // Passing false keeps the given local values rather than the world placement; a null
        // parent leaves the object at the scene root.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        return go;
    }

    private static Sprite Sprite(string name)
    {
        // A 1 by 1 sprite named after the attack or world, used for icons.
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
        // The bar, its boss icon and its new-style label are all siblings under the parent.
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
        // Every UI child gets a RectTransform and keeps its local values under the parent.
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
        // Pairs are applied in order, so a repeated name ends with its last value; target is
        // returned for chaining.
        foreach (var (field, value) in fields) EngineHost.Set(target, field, value);
        return target;
    }
}
