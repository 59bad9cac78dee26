/*
 * Runs the level manager on assets and prefabs built in memory by EngineHost, with private fields
 * set by name. One test has the example GameManager step through a looping sequence of a scene
 * level and a prefab level. Another checks world positions and analytics on a world sequence. The
 * last checks the analytics events written for a level and its steps.
 */
using System.Collections.Generic;
using System.Linq;
using DalbeNix.Core.DesignPatterns;
using DalbeNix.LevelManager;
using DalbeNix.LevelManager.Example;
using DalbeNix.LevelManager.Levels;
using DalbeNix.LevelManager.Levels.LevelSequences;
using DalbeNix.LevelManager.Levels.Prefabs;
using DalbeNix.LevelManager.Levels.Scenes;
using DalbeNix.MayoManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelLoadingTests : EngineTest
{
    [Fact]
    public void ExampleGameManagerStartsSceneAndPrefabLevelsInTurn()
    {
        // The scene level points at the Dojo scene path, which matches the scene registered below
        // under the name "Dojo".
        var prefab = EngineHost.Prefab("Arena", go => go.AddComponent<PrefabLevelExample>());
        var scene = EngineHost.Asset<SceneLevelData>("dojo", d => EngineHost.Set(d, "m_sceneReference", new SceneReference { ScenePath = "Assets/Scenes/Dojo.unity" }));
        var arena = EngineHost.Asset<PrefabLevelData>("arena", d => EngineHost.Set(d, "m_levelRef", prefab.GetComponent<PrefabLevel>()));
        var sequence = EngineHost.Asset<LevelSequenceByLoop>("loop", s => EngineHost.Set(s, "m_levelsData", new LevelData[] { scene, arena }));
        LevelManager manager = null;
        GameManager game = null;
        EngineHost.RegisterScene("Main", () =>
        {
            manager = Add<LevelManager>("Levels");
            EngineHost.Set(manager, "m_levelSequence", sequence);
            game = Add<GameManager>("Game");
            EngineHost.Set(game, "m_levelManager", manager);
        });
        EngineHost.RegisterScene("Dojo", () => new GameObject("Mat"));
        EngineHost.Start();

        var progress = new List<float>();
        // Loading reports its progress through the callback, and six steps give 0, 0, 0.3 and 0.6.
        manager.LoadLevel(0, null, progress.Add);
        EngineHost.Step(6);
        Assert.Equal(new[] { 0f, 0f, 0.3f, 0.6f }, progress);
        Assert.Equal("Dojo", SceneManager.GetActiveScene().name);
        // The scene level's root objects are the loaded scene's roots, which contain only Mat.
        Assert.Equal("Mat", manager.ActiveLevelData.Level.RootGameObjects.Single().name);

        game.NextLevel(); // level 1: the scene unloads, then the prefab level starts
        EngineHost.Step(5);
        Assert.Null(GameObject.Find("Mat"));
        Assert.True(GameObject.Find("Arena [Level]").GetComponent<Level>().IsActivated);

        // Raising the example's finish event moves to level index 2, and the looping sequence of
        // two levels wraps it back to the scene.
        EventBus.Get<PrefabLevelExample.OnFinish>().Invoke(); // level 2 wraps round to the scene
        EngineHost.Step(7);
        Assert.Null(GameObject.Find("Arena [Level]"));
        Assert.True(manager.ActiveLevelData.Level is SceneLevelLevel { IsActivated: true });
        Assert.NotNull(GameObject.Find("Mat"));
    }

    [Fact]
    public void PlayersLevelLoadsInItsWorldStartsItsAnalyticsAndMovesOn()
    {
        EngineHost.Start();
        var prefab = EngineHost.Prefab("Ring", go => go.AddComponent<PrefabLevelExample>());
        var style = EngineHost.Asset<Game.LevelConfig>("style", c => c.newStyle = true);
        // Five prefab levels are built, and only the fourth gets a config with newStyle set.
        var l = Enumerable.Range(0, 5).Select(i => EngineHost.Asset<PrefabLevelData>("r" + i, d => EngineHost.Set(d, "m_levelRef", prefab.GetComponent<PrefabLevel>()))).ToArray();
        l[3].Config = style;
        LevelSequenceByWorld.World W(params LevelData[] levels) { var w = new LevelSequenceByWorld.World(); EngineHost.Set(w, "m_levels", levels.ToList()); return w; }
        // World 0 holds levels 0 and 1, and world 1 holds levels 2, 3 and 4.
        var sequence = EngineHost.Asset<LevelSequenceByWorld>("worlds", s => EngineHost.Set(s, "m_worlds", new List<LevelSequenceByWorld.World> { W(l[0], l[1]), W(l[2], l[3], l[4]) }));
        var manager = Add<LevelManager>("Levels");
        EngineHost.Set(manager, "m_levelSequence", sequence);
        int loaded = 0;
        manager.OnLevelLoaded.AddListener(() => loaded++);

        // Two completed levels put the player on the first level of the second world, and
        // LoadCurrentLevel fires OnLevelLoaded once.
        manager.CurrentLevelDone();
        manager.CurrentLevelDone();
        manager.LoadCurrentLevel();
        var world = sequence.worlds[1];
        Assert.Equal(1, loaded);
        Assert.Same(world, manager.ActiveLevelData.Level.worldRef);
        manager.StartLevel().SendCustomAction("kick", "1");
        // The custom action is logged with the world's name and the level number as the prefix.
        Assert.Equal("World Easy Level 2.kick:1", Log.Last());

        // The bar of the first level of the world (position 3), then of the win screen.
        world.OnLoad();
        // The world is one away from world 1 and two levels short of its last playable level, and
        // only one of its levels has a style.
        Assert.Equal((1, 2, 1), (world.DistanceToWorld(1), world.DistanteToLastPlayableLevel(), sequence.amountOfPlayableLevelsWith(world, w => w.style != null)));
        // Counting back three playable levels gives a placeholder whose style is the config set on
        // level 3.
        Assert.Same(style, world.PlayableLevelAtRelativePositionReversed(3).placeHolderAfter.style);
        manager.CurrentLevelDone();
        Assert.Equal((4, 1), (manager.CurrentPlayerLevel.Position, world.DistanceToWorld(2)));
    }

    [Fact]
    public void LevelAndStepEventsNameWorldAndLevelAndTimeProgression()
    {
        EngineHost.Start();
        // A level number asked for again returns the same cached object, even without the name.
        var level = Analytics.GetLevel(41, "boss");
        Assert.Same(level, Analytics.GetLevel(41));
        level.SetWorld(2);
        level.ProgressionStart();
        level.GetStep(3).CustomEvent("combo", 2);
        level.GetStep(3).ProgressionComplete();
        ILevel started = level;
        // The callback receives the current count, here 0, so the action is sent with the value 1.
        started.TrackCount(LevelActions.ADDITION, count => started.SendCustomAction("addition", (count + 1).ToString()));
        started.EndLevel(isVictory: false);

        // The last four log lines are the step event (with its step number in brackets), the
        // step's completion time, the tracked addition, and the time logged when the level ends.
        var log = Log.TakeLast(4).ToArray();
        Assert.Equal("World Normal Level 41.[3] combo:2", log[0]);
        Assert.StartsWith("Progression time:", log[1]);
        Assert.Equal("World Normal Level 41.addition:1", log[2]);
        Assert.StartsWith("Progression time:", log[3]);
    }
}
