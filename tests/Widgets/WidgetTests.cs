/*
 * Checks UI widgets by building each one as a scene object inside EngineHost.Build and then
 * advancing engine time. The widgets are a size animation in each preset mode, a sliding toggle, a
 * button that sinks while held, a hand image that fades and cycles its assets, and a fitter that
 * scales a rect into its parent. Widget gives every public component field its own child before
 * the test's setup runs, so setup can already use those fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Mode = SizeAnimationPreset.Mode;

public class WidgetTests : EngineTest
{
    /// <summary>A widget woken as a scene's, each of its component fields on a child of that name.</summary>
    private static T Widget<T>(Action<T> setup) where T : Component
    {
        T widget = null;
        EngineHost.Build(() =>
        {
            widget = Add<T>(typeof(T).Name);
            // GetFields() lists only public fields, so non-public references stay unset.
            foreach (var field in typeof(T).GetFields())
                if (typeof(Component).IsAssignableFrom(field.FieldType))
                {
                    var child = new GameObject(field.Name);
                    child.transform.SetParent(widget.transform);
                    field.SetValue(widget, child.AddComponent(field.FieldType));
                }
            setup(widget);
        });
        return widget;
    }

    [Fact]
    public void SizeAnimationPlaysAPresetOnTheInitialSizeInEachModeAndEnds()
    {
        // The curve goes from 0 at time 0 to 2 at time 1, played over a 0.5 s preset on a scale of
        // 3.
        var grow = AnimationCurve.Linear(0f, 0f, 1f, 2f);
        var preset = EngineHost.Asset<SizeAnimationPreset>("Grow", p =>
        {
            p.curve = new SizeAnimation.Curve { x = grow, y = grow, z = grow };
            p.duration = 0.5f;
        });
        var anim = Widget<SizeAnimation>(a =>
        {
            a.presets = new[] { preset };
            a.speed = a.intensity = 1f;
            a.transform.localScale = new Vector3(3f, 3f, 3f);
        });
        int ends = 0;
        anim.onAnimationEnd += () => ends++;

        // At 0.25 s the curve gives 1, and at the end it gives 2. ADD gives 3 + 1 and 3 + 2, APPLY
        // gives the curve itself, and MULTIPLY gives 3 × 1 and 3 × 2; each Play starts again from
        // the initial 3.
        foreach (var (mode, half, end) in new[] { (Mode.ADD, 4f, 5f), (Mode.APPLY, 1f, 2f), (Mode.MULTIPLY, 3f, 6f) })
        {
            preset.mode = mode;
            anim.Play("Grow");
            EngineHost.Advance(0.25f);
            Assert.Equal(half, anim.transform.localScale.y, 3);
            EngineHost.Advance(0.5f);
            Assert.Equal(end, anim.transform.localScale.z, 3);
            Assert.False(anim.IsPlaying());
        }
        Assert.Equal(3, ends);

        preset.loop = true;
        anim.Play("Grow");
        EngineHost.Advance(2f);
        Assert.True(anim.IsPlaying());
        // A looping preset is still playing after 2 s. Clean puts the initial scale back without
        // firing another end.
        anim.Clean();
        Assert.Equal(3f, anim.transform.localScale.x);
        Assert.Equal(3, ends);
    }

    [Fact]
    public void NiceTogglePressedTwiceSlidesItsKnobAndCallsBack()
    {
        var toggle = Widget<NiceToggle>(t =>
        {
            t.trueSet = new NiceToggle.StateSettings { text = "ON", backColor = Color.green };
            t.falseSet = new NiceToggle.StateSettings { text = "OFF", backColor = Color.red };
            // A 200-wide back puts the knob at ±50, with +50 for true.
            t.backRT.sizeDelta = new Vector2(200f, 100f);
        });
        var calls = new List<bool>();
        toggle.pressed = calls.Add;
        toggle.Initialize(true);
        Assert.Equal(50f, toggle.centerRT.anchoredPosition.x);

        foreach (var (x, text, color) in new[] { (-50f, "OFF", Color.red), (50f, "ON", Color.green) })
        {
            toggle.Press();
            EngineHost.Step();
            // One frame after a press, the knob is still between the two ends.
            Assert.InRange(toggle.centerRT.anchoredPosition.x, -49f, 49f);
            EngineHost.Advance(1f);
            Assert.Equal(x, toggle.centerRT.anchoredPosition.x);
            Assert.Equal(text, toggle.text.text);
            Assert.Equal(color, toggle.backImage.color);
        }
        // The callback gets each new state; Initialize does not call it.
        Assert.Equal(new[] { false, true }, calls);
    }

    [Fact]
    public void PerspectiveButtonSinksWhileHeldAndClicksWhenReleasedOverIt()
    {
        var button = Widget<PerspectiveButton>(b =>
        {
            b.height = 10f;
            b.speed = 20f;
            b.darkenRatio = 0.5f;
            b.color = Color.white;
            b.content = "Go";
            b.shinyDuration = 1f;
        });
        var log = new List<string>();
        button.down = () => log.Add("down");
        button.up = () => log.Add("up");
        button.button.onClick.AddListener(() => log.Add("click"));
        EngineHost.Step();
        // The body rests at height 10, and the shadow is white darkened by 0.5. No icon is set, so
        // the icon stays hidden.
        Assert.Equal(10f, button.body.anchoredPosition.y);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), button.shadowFill.color);
        Assert.Equal("Go", button.text.text);
        Assert.False(button.iconImage.gameObject.activeSelf);

        var trigger = button.body.GetComponent<ButtonEventTrigger>();
        trigger.OnPointerDown(null);
        EngineHost.Advance(1f);
        // Held for a second, the body sinks to 0.
        Assert.Equal(0f, button.body.anchoredPosition.y, 3);
        trigger.OnPointerExit(null);
        // Leaving before the release still calls up and lifts the body, but gives no click.
        trigger.OnPointerUp(null);
        EngineHost.Advance(1f);
        Assert.Equal(10f, button.body.anchoredPosition.y, 3);
        EngineHost.Click("body");
        Assert.Equal(new[] { "down", "up", "down", "up", "click" }, log);

        button.Shiny(true);
        EngineHost.Advance(0.5f);
        // Half-way through its 1 s sweep, the shine is at x 0.
        Assert.Equal(0f, button.shinyRT.anchoredPosition.x, 3);
    }

    [Fact]
    public void UAHandFadesInAndOutWhileItsCannedTapPlays()
    {
        var hand = Widget<UAHand>(h =>
        {
            h.lerp = 2f;
            h.duration = h.size = 1f;
            h.rotationCurve = h.positionCurve = h.sizeCurve = AnimationCurve.Linear(0f, 0f, 1f, 10f);
            h.assets = new[] { new UAHand.Asset { offset = Vector2.one }, new UAHand.Asset { offset = Vector2.up } };
        });
        EngineHost.Advance(0.5f);
        Assert.False(hand.pivot.gameObject.activeSelf);

        hand.Activate();
        EngineHost.Advance(0.5f);
        Assert.True(hand.pivot.gameObject.activeSelf);
        Assert.Equal(1f, hand.image.color.a);
        Assert.Equal(5f, hand.pivot.localPosition.y, 3);
        // The linear curves go from 0 to 10 over the 1 s duration, so at 0.5 s position y and
        // scale x are 5.
        Assert.Equal(5f, hand.pivot.localScale.x, 3);

        hand.Deactivate();
        EngineHost.Advance(0.5f);
        Assert.Equal(0f, hand.image.color.a);
        // Deactivate fades the image out, then hides the pivot.
        Assert.False(hand.pivot.gameObject.activeSelf);

        hand.Change();
        Assert.Equal(Vector2.up, hand.imageRT.anchoredPosition);
        hand.Change();
        // Change cycles the assets, from the second back to the first, each one setting the image
        // offset.
        Assert.Equal(Vector2.one, hand.imageRT.anchoredPosition);
    }

    [Fact]
    public void FitterScalesItsRectToFitInsideItsParent()
    {
        var parent = Add<RectTransform>("Screen");
        parent.sizeDelta = new Vector2(400f, 100f);
        var fitter = Add<Fitter>("Panel");
        fitter.self = fitter.gameObject.AddComponent<RectTransform>();
        fitter.self.SetParent(parent);
        fitter.self.sizeDelta = new Vector2(100f, 50f);
        EngineHost.Step();
        // 400 / 100 = 4 and 100 / 50 = 2; the smaller factor, 2, keeps the panel inside, and z
        // stays 1.
        Assert.Equal(new Vector3(2f, 2f, 1f), fitter.self.localScale);
    }
}
