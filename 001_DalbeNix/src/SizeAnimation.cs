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
		return default(bool);
	}

	public void Play(string name)
	{
	}

	public void Load(SizeAnimationPreset preset)
	{
	}

	public void Play(SizeAnimationPreset preset)
	{
	}

	public void Play(bool restart = false)
	{
	}

	private void Awake()
	{
	}

	private void Enable()
	{
	}

	public void Update()
	{
	}

	public void Pause()
	{
	}

	public void Restart()
	{
	}

	public void Stop()
	{
	}

	public void Clean()
	{
	}
}
