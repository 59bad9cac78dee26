/*
 * Checks how each level sequence turns a level index into level data: a plain loop and a hub loop
 * wrap back to a reset index, a loop-and-step sequence picks from the loop whose minimum the index
 * has reached, and a world sequence gives its default past its total. Seq builds a sequence asset
 * and sets its serialized fields by name, With does the same on a plain object, and Data makes one
 * level per character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DalbeNix.LevelManager.Levels;
using DalbeNix.LevelManager.Levels.LevelSequences;
using DalbeNix.LevelManager.Levels.Prefabs;
using DalbeNix.LevelManager.Levels.Scenes;
using UnityEngine;
using Xunit;
using Step = DalbeNix.LevelManager.Levels.LevelSequences.LevelSequenceByLoopAndStep.Step;
using Loop = DalbeNix.LevelManager.Levels.LevelSequences.LevelSequenceByLoopAndStep.Loop;
using World = DalbeNix.LevelManager.Levels.LevelSequences.LevelSequenceByWorld.World;

public class LevelSequenceTests : EngineTest
{
    static T Seq<T>(params (string field, object value)[] fields) where T : LevelSequence =>
        EngineHost.Asset<T>(typeof(T).Name, s => { foreach (var (f, v) in fields) EngineHost.Set(s, f, v); });

    static T With<T>(T target, string field, object value) { EngineHost.Set(target, field, value); return target; }

    /// <summary>
    /// 's' makes a SceneLevelData and any other character a PrefabLevelData named after it, so for
    /// "abcs" only d[3] is a scene level.
    /// </summary>
    static LevelData[] Data(string names) => names.Select(n => n == 's'
        ? (LevelData)EngineHost.Asset<SceneLevelData>("s") : EngineHost.Asset<PrefabLevelData>(n.ToString())).ToArray();

    [Fact]
    public void LoopHubAndStepSequencesWrapOrStopPastTheirEnd()
    {
        var d = Data("abcs");
        var loop = Seq<LevelSequenceByLoop>(("m_levelsData", new[] { d[0], d[3], d[2] }), ("m_resetIndex", 1));
        // With three levels and reset index 1, index 3 returns to position 1 (d[3]), 4 goes to
        // position 2 (d[2]) and 5 to position 1 again.
        Assert.Equal(new[] { d[3], d[2], d[3] }, new[] { 3, 4, 5 }.Select(loop.GetLevel));
        Assert.Equal(new[] { d[3] }, loop.GetSceneLevelsData());
        Assert.Contains("[Error] The LevelSequence 'LevelSequenceByLoop' does not have any more levels.", Log);

        var hub = Seq<LevelSequenceByLoopAndHub>(("m_hubData", d[3]), ("m_levelsData", new[] { d[0], d[1], d[2] }), ("m_resetIndex", 1));
        // Index 0 is the hub, and levels a, b, c follow at 1 to 3; then 4, 5 and 6 wrap from reset
        // index 1 to b, c, b.
        Assert.Equal(new[] { d[3], d[1], d[1], d[2], d[1] }, new[] { 0, 2, 4, 5, 6 }.Select(hub.GetLevel));

        Step S(params LevelData[] l) => With(new Step(), "m_levels", l.ToList());
        Loop L(int min, params Step[] steps) => With(With(new Loop(), "m_levelMin", min), "m_steps", steps.ToList());
        var byStep = Seq<LevelSequenceByLoopAndStep>(("m_defaultlevel", d[3]), ("m_seed", 7),
            ("m_loops", new List<Loop> { L(1, S(d[0])), L(3, S(d[1]), S(d[2])) }));
        // Index 0 gives the default and the first loop covers 1 and 2. From 3 on, the second loop
        // alternates its steps, so odd indexes give d[1] and even ones give d[2].
        Assert.Equal(new[] { d[3], d[0], d[0], d[1], d[2], d[1], d[2] }, new[] { 0, 1, 2, 3, 4, 9, 10 }.Select(byStep.GetLevel));
        Assert.Equal(new[] { d[3] }, byStep.GetSceneLevelsData());
    }

    [Fact]
    public void ByWorldFindsWorldsFromTheirStartIndexesAndGivesTheDefaultPastTheTotal()
    {
        var d = Enumerable.Range(0, 9).Select(i => i == 2 ? (LevelData)EngineHost.Asset<PrefabLevelData>("w2") : EngineHost.Asset<SceneLevelData>("w" + i)).ToArray();
        World W(int from, int count) => With(new World(), "m_levels", d.Skip(from).Take(count).ToList());
        var sequence = Seq<LevelSequenceByWorld>(("m_defaultlevel", d[8]), ("m_worlds", new List<World> { W(0, 5), W(5, 3) }));
        var worlds = sequence.worlds;

        Assert.Same(worlds[1], sequence.GetWorld(6));
        // Index 8 is past the eight world levels, so there is no world; GetLevel gives the default
        // d[8] there.
        Assert.Null(sequence.GetWorld(8));
        Assert.Equal(new[] { 0, 1, 0 }, new[] { 4, 6, 8 }.Select(sequence.GetWorldIndex));
        Assert.Equal(new[] { d[4], d[5], d[7], d[8] }, new[] { 4, 5, 7, 8 }.Select(sequence.GetLevel));
        // Positions are one-based: the worlds start at levels 0 and 5, so their positions are 1
        // and 6.
        Assert.Equal(new[] { 1, 6 }, worlds.Select(w => w.firstPositionLevel));
        Assert.Equal(d.Take(8).OfType<SceneLevelData>(), sequence.GetSceneLevelsData());
        // Past the 8 levels, a reset of 10 steps back once per loop.
        Assert.Equal(new[] { 0, 1, 2 }, new[] { 7, 8, 25 }.Select(sequence.GetLoopIndex));
    }
}
