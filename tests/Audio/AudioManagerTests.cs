/*
 * Tests for AudioManager and AudioObject. Data registers an AudioData resource under
 * AudioData/<id> whose clips are one-sample clips named by single letters. Scene builds the
 * manager and a row of AudioObjects, and Playing prints one letter per source, or a dash when it
 * is silent. Each test plays a sound by enum or by id and reads which clip every source holds.
 * This lets free-object choice, channel overrides, pause and resume, shuffle modes, mute and
 * volume be checked as short strings or numbers.
 */
using System.Collections.Generic;
using System.Linq;
using DalbeNix.AudioManager;
using UnityEngine;
using Xunit;
using static DalbeNix.AudioManager.AudioData.ShuffleModes;

public class AudioManagerTests : EngineTest
{
    private AudioManager manager;

    /// <summary>
    /// Each character of clips becomes a clip of 1 sample at 44100 Hz, so a sound ends within a
    /// step; the volume of 0.8 is the base that the volume test scales.
    /// </summary>
    private static void Data(string id, AudioData.ShuffleModes mode, string clips, Channels channel = Channels.SFX, bool loop = false) =>
        EngineHost.RegisterResource("AudioData/" + id, EngineHost.Asset<AudioData>(id, a =>
        {
            a.audioClips = clips.Select(c => AudioClip.Create(c.ToString(), 1, 1, 44100, false)).ToList();
            a.shuffleMode = mode;
            a.multi = true;
            a.volume = 0.8f;
            a.channel = channel;
            a.loop = loop;
        }));

    /// <summary>The AudioManager and one AudioObject for each value (whether it can be overridden).</summary>
    private AudioSource[] Scene(params bool[] canOverride)
    {
        AudioObject[] objects = null;
        EngineHost.Build(() =>
        {
            manager = Add<AudioManager>("Audio");
            // Only the SFX channel is listed, and it may override busy objects; tests replace this
            // list or its entries to change that.
            manager.channelsData = new List<AudioManager.ChannelData> { new AudioManager.ChannelData { name = "SFX", canOverride = true } };
            objects = canOverride.Select(o => { var a = Add<AudioObject>("Source"); a.canOverride = o; return a; }).ToArray();
        });
        EngineHost.Step();
        return objects.Select(o => o.GetComponent<AudioSource>()).ToArray();
    }

    private static string Playing(AudioSource[] sources) => string.Concat(sources.Select(s => s.isPlaying ? s.clip.name : "-"));

    [Fact]
    public void PlaysOnFreeObjectsOverridesWhereAllowedPausesResumesAndStops()
    {
        Data("Laser", Order, "L");
        Data("PowerUp", Order, "P");
        var sources = Scene(false, true);

        manager.Play(SFX.Laser);
        manager.Play("PowerUp");
        Assert.Equal("LP", Playing(sources));
        // No object is free: the first cannot be overridden and the second can, so Laser replaces
        // PowerUp on the second and the result is LL.
        manager.Play("Laser");
        Assert.Equal("LL", Playing(sources));
        manager.Pause(SFX.Laser);
        Assert.Equal("--", Playing(sources));
        manager.Resume("Laser");
        Assert.Equal("LL", Playing(sources));
        manager.Stop("Laser");
        // After Stop both objects are free, and PowerUp takes the first one, giving P-.
        manager.Play("PowerUp");
        Assert.Equal("P-", Playing(sources));
        manager.StopAll();
        Assert.Equal("--", Playing(sources));

        manager.Play("Laser");
        manager.Play("Laser");
        // SFX may no longer override, so with both objects busy PowerUp is dropped and LL stays.
        manager.channelsData[0] = new AudioManager.ChannelData { name = "SFX" };
        manager.Play("PowerUp");
        Assert.Equal("LL", Playing(sources));

        // A sound that has ended frees its object; a paused one keeps it.
        sources[0].GetComponent<AudioObject>().Pause();
        // The Step lets the second object's one-sample Laser end and frees that object, while the
        // paused first object stays taken; PowerUp goes to the second object and Resume brings
        // back the first.
        EngineHost.Step();
        manager.Play("PowerUp");
        manager.Resume("Laser");
        Assert.Equal("LP", Playing(sources));
    }

    [Fact]
    public void OverridesOnlyObjectsOfTheSoundsChannelWhereThatChannelMayAndLoopsLoopingTracks()
    {
        Data("Theme", Order, "T", Channels.Music, loop: true);
        Data("Laser", Order, "L");
        Data("PowerUp", Order, "P");
        var sources = Scene(true, true);

        manager.Play("Theme");
        manager.Play("Laser");
        // Both objects may be overridden, yet PowerUp replaces the SFX Laser and not the Music
        // Theme, so only objects of the sound's own channel are taken; the Theme's source is set
        // to loop.
        manager.Play("PowerUp");
        Assert.Equal("TP", Playing(sources));
        Assert.Equal((true, false), (sources[0].loop, sources[1].loop));

        manager.channelsData = new List<AudioManager.ChannelData> { new AudioManager.ChannelData { name = "SFX" }, new AudioManager.ChannelData { name = "Music", canOverride = true } };
        // Now only Music may override, so the SFX sound finds no object it may take and nothing
        // changes.
        manager.Play("Laser");
        Assert.Equal("TP", Playing(sources));
    }

    [Fact]
    public void DataGivesClipsInOrderAtRandomOrWithoutRepetition()
    {
        Data("Ordered", Order, "abc");
        Data("Any", AudioData.ShuffleModes.Random, "abc");
        Data("Shuffled", RandomWithoutRepetitions, "abc");
        Data("One", RandomWithoutRepetitions, "x");
        var source = Scene(false)[0];
        // Plays the id count times on one object and joins the clip names the object received.
        string Plays(string id, int count) => string.Concat(Enumerable.Range(0, count).Select(_ =>
        {
            manager.PlaySpatialized(id, source.GetComponent<AudioObject>());
            return source.clip.name;
        }));

        // Order wraps around, so four plays of three clips give abca.
        Assert.Equal("abca", Plays("Ordered", 4));
        Assert.True(Plays("Any", 30).Distinct().Count() > 1);
        string shuffled = Plays("Shuffled", 30);
        // Every run of three holds one of each clip, and no clip follows itself, even across the
        // edge between runs; with a single clip the mode must repeat it, giving xx.
        Assert.All(shuffled.Chunk(3), bag => Assert.Equal("abc", string.Concat(bag.Order())));
        Assert.DoesNotContain(shuffled.Zip(shuffled.Skip(1)), pair => pair.First == pair.Second);
        Assert.Equal("xx", Plays("One", 2));
    }

    [Fact]
    public void MuteAndUnmuteRestoreTheVolumeAndGlobalVolumeScalesEachSound()
    {
        Data("Laser", Order, "L");
        var source = Scene(false)[0];
        var audioObject = source.GetComponent<AudioObject>();
        manager.Play(SFX.Laser);

        // Muting Music leaves the SFX source at its 0.8.
        manager.Mute(Channels.Music, true);
        Assert.Equal(0.8f, source.volume);
        manager.Mute(Channels.SFX, true);
        Assert.Equal(0f, source.volume);
        manager.MuteAllChannels(true);
        // Unmuting SFX after muting all channels brings this source back to 0.8, so a channel's
        // own unmute wins over the earlier mute-all.
        manager.Mute(Channels.SFX, false);
        Assert.Equal(0.8f, source.volume);
        manager.MuteAllChannels(true);
        Assert.Equal(0f, source.volume);
        manager.MuteAllChannels(false);
        Assert.Equal(0.8f, source.volume);
        // The global volume multiplies each sound's own volume, 0.8 × 0.5 = 0.4, and this holds
        // for a new Play and for Play called on the AudioObject directly.
        manager.ChangeVolume(0.5f);
        Assert.Equal(0.4f, source.volume);
        manager.StopAll();
        manager.Play(SFX.Laser);
        Assert.Equal(0.4f, source.volume);
        audioObject.Play(audioObject.currentAudioData);
        Assert.Equal(0.4f, source.volume);
    }
}
