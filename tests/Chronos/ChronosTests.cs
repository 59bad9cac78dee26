/*
 * Tests for the Chronos time tools. The first drives Time.timeScale through ChronosDemo and then
 * Chronos.DOTimescale, and checks that the fixed step and a ChronosAudioSource's pitch follow it
 * and that the demo shakes its item's scale once disabled. The second drops a ball on a floor and
 * checks PlaySoundOnCollision and the contact helpers.
 */
using DalbeNix.Chronos;
using DalbeNix.Core.Extensions;
using DG.Tweening;
using UnityEngine;
using Xunit;

public class ChronosTests : EngineTest
{
    /// <summary>
    /// Keeps the last collision the ball reports, so the contact helpers can be called on it after
    /// the fall.
    /// </summary>
    private class Probe : MonoBehaviour
    {
        public Collision hit;
        private void OnCollisionEnter(Collision collision) => hit = collision;
    }

    [Fact]
    public void TimeScaleScalesTheFixedStepThePitchFollowsAndTheDemoShakesItsItem()
    {
        AudioSource voice = null;
        Transform item = null;
        ChronosDemo demo = null;
        EngineHost.Build(() =>
        {
            voice = Add<ChronosAudioSource>("Voice").AudioSource;
            demo = Add<ChronosDemo>("Demo");
            demo.timeScale = 0.5f;
            demo.offset = Vector3.one;
            demo.bouncyItem = item = new GameObject("Item").transform;
        });
        EngineHost.Advance(0.2f);
        Assert.Equal(0.5f, Time.timeScale);
        // The fixed step scales with time, 0.02 times the scale: 0.5 gives 0.01 here, and 2 gives
        // 0.04 below.
        Assert.Equal(0.01f, Time.fixedDeltaTime, 5);
        Assert.Equal(0.5f, voice.pitch, 3);
        demo.enabled = false;
        EngineHost.Step(2);
        Assert.NotEqual(Vector3.one, item.localScale);
        EngineHost.Advance(0.7f);
        Assert.Equal(1f, item.localScale.x, 4);

        Chronos.DOTimescale(2f, 1f, Ease.Linear);
        EngineHost.Advance(0.5f);
        // The scale moves linearly from 0.5 to 2 over 1 second, so halfway it is 0.5 + 1.5 × 0.5 =
        // 1.25.
        Assert.InRange(Time.timeScale, 1.2f, 1.3f);
        EngineHost.Advance(0.6f);
        Assert.Equal(2f, Time.timeScale);
        Assert.Equal(0.04f, Time.fixedDeltaTime, 5);
        Assert.Equal(2f, voice.pitch, 3);
    }

    [Fact]
    public void ABallFallingOnTheFloorPlaysItsSoundWithTheContactBelowIt()
    {
        AudioSource sound = null;
        Probe probe = null;
        EngineHost.Build(() =>
        {
            Add<BoxCollider>("Floor").size = new Vector3(10f, 1f, 10f);
            var ball = Add<SphereCollider>("Ball").gameObject;
            ball.transform.position = new Vector3(0f, 2f, 0f);
            ball.AddComponent<Rigidbody>();
            sound = ball.AddComponent<PlaySoundOnCollision>().AudioSource;
            sound.clip = AudioClip.Create("Thud", 44100, 1, 44100, false);
            probe = ball.AddComponent<Probe>();
        });
        // The ball's centre starts at 2, and the default 0.5 radius puts its bottom at 1.5, 1
        // above the floor's top at 0.5. Under gravity of 9.81 that fall takes about 0.45 seconds,
        // between the two checks.
        EngineHost.Advance(0.3f);
        Assert.False(sound.isPlaying);
        EngineHost.Advance(0.5f);
        Assert.True(sound.isPlaying);
        Assert.Equal(Vector3.up, probe.hit.GetAverageNormal());
        var center = probe.hit.GetAverageCenter();
        Assert.Equal(Vector3.zero, new Vector3(center.x, 0f, center.z));
        Assert.InRange(center.y, 0.4f, 0.5f);
    }
}
