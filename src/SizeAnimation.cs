/*
 * Animates this object's local scale from three curves that are sampled over a normalized time.
 * The settings come from a preset, which is chosen by object or by name, and Load copies it into
 * the public fields that Update reads. Update advances a timer while playing, wraps or clamps it
 * at duration, and then adds, replaces or multiplies the scale captured in Awake. onAnimationEnd
 * fires once a non-looping run finishes.
 */
using System;
using UnityEngine;

public class SizeAnimation : MonoBehaviour
{
	[Serializable]
	public class Curve
	{
		public AnimationCurve x;

		public AnimationCurve y;

		public AnimationCurve z;
	}

	[Header("Properties")]
	public SizeAnimationPreset current;

	public SizeAnimationPreset[] presets;

	[Header("Settings (Override)")]
	public Curve curve;

	public float duration;

	public bool loop;

	public SizeAnimationPreset.Mode mode;

	[Header("Play")]
	public bool playOnAwake;

	public float intensity;

	public float speed;

	public bool overrideLoop;

	private bool playing;

	private Vector3 initialSize;

	private float timer;

	public event Action onAnimationEnd;

	public bool IsPlaying()
	{
		return playing;
	}

	public void Play(string name)
	{
		Play(Array.Find(presets, preset => preset.name == name));
	}

	public void Load(SizeAnimationPreset preset)
	{
		current = preset;
		curve = preset.curve;
		duration = preset.duration;
		mode = preset.mode;
		// With overrideLoop set, the inspector's loop value survives preset loads.
		if (!overrideLoop)
		{
			loop = preset.loop;
		}
	}

	public void Play(SizeAnimationPreset preset)
	{
		Load(preset);
		Play(true);
	}

	public void Play(bool restart = false)
	{
		if (restart)
		{
			timer = 0f;
		}
		Enable();
	}

	private void Awake()
	{
		// ADD and MULTIPLY are relative to the scale held at Awake, not the scale at play time.
		initialSize = transform.localScale;
		if (current != null)
		{
			Load(current);
		}
		if (playOnAwake)
		{
			Play();
		}
	}

	private void Enable()
	{
		playing = true;
		// Re-enables the component so Update runs even if it was disabled.
		enabled = true;
	}

	public void Update()
	{
		if (!playing)
		{
			return;
		}
		// Uses unscaled time, so the animation ignores the game's time scale, and speed 2 plays it
		// twice as fast.
		timer += Time.unscaledDeltaTime * speed;
		if (timer >= duration)
		{
			if (loop)
			{
				// Subtracting keeps the overshoot: duration 1 with timer 1.1 resumes at 0.1 rather
				// than 0.
				timer -= duration;
			}
			else
			{
				// Clamping makes the final frame sample the curves at exactly t = 1 before the end
				// event fires.
				timer = duration;
				playing = false;
			}
		}
		float t = timer / duration;
		Vector3 value = new Vector3(curve.x.Evaluate(t), curve.y.Evaluate(t), curve.z.Evaluate(t)) * intensity;
		switch (mode)
		{
			case SizeAnimationPreset.Mode.ADD:
				transform.localScale = initialSize + value;
				break;
			case SizeAnimationPreset.Mode.APPLY:
				transform.localScale = value;
				break;
			case SizeAnimationPreset.Mode.MULTIPLY:
				transform.localScale = Vector3.Scale(initialSize, value);
				break;
		}
		if (!playing)
		{
			// Raised after the final scale has been applied, so handlers see the finished size.
			onAnimationEnd?.Invoke();
		}
	}

	public void Pause()
	{
		playing = false;
	}

	public void Restart()
	{
		Play(true);
	}

	public void Stop()
	{
		playing = false;
		timer = 0f;
	}

	public void Clean()
	{
		Stop();
		// Also returns the scale to its Awake value, which Stop alone does not do.
		transform.localScale = initialSize;
	}
}
