/*
 * Checks touch handling at three levels: MobileInputs static callbacks and fields fed by a
 * TouchManager from simulated pointer presses, an InputManager subclass that logs each finger
 * event, and PinchDetector values from two touches. T builds one Touch with a finger id, position,
 * per-frame delta and phase. Every change of touches needs an EngineHost.Step before its effect
 * shows.
 */
using System;
using System.Collections.Generic;
using DalbeNix.MobileInputs;
using DalbeNix.TouchInput;
using Game;
using UnityEngine;
using Xunit;

public class TouchInputTests : EngineTest
{
    public class LoggedInput : InputManager
    {
        protected override void OnDown(FingerTouch f) => Debug.Log("down " + f.current);
        protected override void OnHeld(FingerTouch f) => Debug.Log("held " + f.delta);
        protected override void OnUp(FingerTouch f) => Debug.Log("up " + f.diff);
        protected override void OnTap(FingerTouch f) => Debug.Log("tap");
        protected override void OnSwipe(SwipeInfo s) => Debug.Log("swipe " + s.direction);
    }

    static Touch T(float x, float y, TouchPhase phase, int id = 0, float dx = 0, float dy = 0) =>
        new Touch { fingerId = id, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), phase = phase };

    [Fact]
    public void MobileInputsTellsSwipesByDirectionAndAngleAndAShortPressIsATap()
    {
        Add<TouchManager>("Touch");
        var seen = new List<string>();
        MobileInputs.onSwipe = s => seen.Add($"{s.direction} {Math.Round(s.angle)}");
        MobileInputs.onTap = p => seen.Add("tap");
        // Each release is measured from the press at (100, 100). Moving 200 up gives angle 0,
        // right gives 90, down 180 and left 270, so angles run clockwise from up; no move is a
        // tap.
        foreach (var (x, y) in new[] { (100, 300), (300, 100), (100, -100), (-100, 100), (100, 100) })
        {
            EngineHost.PointerDown(new Vector2(100, 100));
            EngineHost.Step();
            EngineHost.PointerUp(new Vector2(x, y));
            EngineHost.Step();
        }
        MobileInputs.onSwipe = null;
        MobileInputs.onTap = null;
        // With the swipe and tap handlers cleared, the next short press reaches onNextTap and
        // onUp.
        MobileInputs.onNextTap = p => seen.Add("next tap");
        MobileInputs.onUp = p => seen.Add("up");
        EngineHost.Step();
        EngineHost.PointerDown(new Vector2(100, 100));
        EngineHost.Step();
        EngineHost.PointerUp(new Vector2(100, 100));
        EngineHost.Step();
        MobileInputs.onUp = null;

        Assert.Equal(new[] { "UP 0", "RIGHT 90", "DOWN 180", "LEFT 270", "tap", "next tap", "up" }, seen);
    }

    [Fact]
    public void MobileInputsHoldAPressReportItsReleaseAndMeasureTheSwipe()
    {
        Add<TouchManager>("Touch");
        float length = 0f;
        MobileInputs.onSwipe = s => length = s.length;
        EngineHost.PointerDown(new Vector2(100, 100));
        EngineHost.Step(3);
        // After three frames on the same spot, hold is set.
        bool held = MobileInputs.hold;
        EngineHost.PointerDown(new Vector2(100, 130));
        EngineHost.Step();
        EngineHost.PointerDown(new Vector2(100, 150));
        EngineHost.Step();
        // movement is the last frame's change, from 130 to 150, so (0, 20).
        var moved = MobileInputs.movement;
        EngineHost.PointerUp(new Vector2(100, 200));
        EngineHost.Step();
        var released = (MobileInputs.up, MobileInputs.hold);
        MobileInputs.onSwipe = null;

        // The swipe length is 100, from the press at y 100 to the release at y 200. After the
        // release, up is set and hold is cleared.
        Assert.Equal((true, true, false, 100f, new Vector2(0, 20)), (held, released.up, released.hold, length, moved));
    }

    [Fact]
    public void TouchesReachTheInputManagerUntilItIsToggledOff()
    {
        Add<LoggedInput>("Input");
        TouchManager.Instance.OnFirstTouchDown += f => Debug.Log("first");
        EngineHost.SetTouches(T(10, 10, TouchPhase.Began));
        EngineHost.Step();
        EngineHost.SetTouches(T(10, 200, TouchPhase.Moved));
        EngineHost.Step();
        EngineHost.SetTouches(T(10, 200, TouchPhase.Ended));
        EngineHost.Step();
        EngineHost.SetTouches(T(5, 5, TouchPhase.Began), T(50, 5, TouchPhase.Began, 1));
        EngineHost.Step();
        EngineHost.SetTouches(T(5, 5, TouchPhase.Ended), T(50, 5, TouchPhase.Ended, 1));
        EngineHost.Step();
        // A drag from (10, 10) to (10, 200) gives a held delta and an up diff of (0, 190), then an
        // upward swipe. Two fingers pressed and released in place give two downs and two taps with
        // zero diff, and "first" comes once per gesture.
        Assert.Equal(new[] { "first", "down (10.00, 10.00)", "held (0.00, 190.00)", "up (0.00, 190.00)", "swipe (0.00, 1.00)",
            "first", "down (5.00, 5.00)", "down (50.00, 5.00)", "up (0.00, 0.00)", "tap", "up (0.00, 0.00)", "tap" }, Log);

        Log.Clear();
        InputManager.Instance.ToggleState(false);
        EngineHost.SetTouches(T(1, 1, TouchPhase.Began));
        EngineHost.Step();
        EngineHost.SetTouches(T(1, 1, TouchPhase.Ended));
        EngineHost.Step();
        InputManager.Instance.ToggleState(true);
        EngineHost.SetTouches(T(2, 2, TouchPhase.Ended));
        EngineHost.Step();
        // While toggled off, only TouchManager's "first" still logs. Back on, a lone Ended touch
        // at (2, 2) still counts as a new finger, giving first, down, up and tap.
        Assert.Equal(new[] { "first", "first", "down (2.00, 2.00)", "up (0.00, 0.00)", "tap" }, Log);
    }

    [Fact]
    public void PinchAndTurnComeFromTwoTouchesAndSmallChangesCountAsNone()
    {
        Add<TouchManager>("Touch");
        EngineHost.SetTouches(T(0, 0, TouchPhase.Stationary), T(100, 20, TouchPhase.Moved, 1, 0, 40));
        EngineHost.Step();
        // The second finger crosses the x axis: a small turn, the distance unchanged.
        Assert.Equal(0f, PinchDetector.pinchDistanceDelta);
        // The second finger goes from (100, -20) to (100, 20), turning by 2·atan(0.2) radians
        // about the first; the expected value scales that by π/2.
        Assert.Equal(2 * Math.Atan(0.2) * Math.PI / 2, PinchDetector.turnAngleDelta, 4);

        EngineHost.SetTouches(T(0, 0, TouchPhase.Stationary), T(200, 40, TouchPhase.Moved, 1, 100, 20));
        EngineHost.Step();
        Assert.Equal(Math.Sqrt(41600), PinchDetector.pinchDistance, 3);
        // The previous point (100, 20) is at √10400, exactly half of √41600 ≈ 203.96, so the
        // distance grows by half the new one. Both points lie on the same line from the origin, so
        // the turn is 0.
        Assert.Equal(Math.Sqrt(41600) / 2, PinchDetector.pinchDistanceDelta, 3);
        Assert.Equal(0f, PinchDetector.turnAngleDelta);
    }
}
