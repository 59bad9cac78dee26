/*
 * Animates a hand image that fades in and out and loops a motion and a pulsing circle. Activate
 * and Deactivate set alpha direction flags, and Update moves the alpha at lerp per second of
 * unscaled time. The pivot GameObject is shown by Begin and hidden by End once the fade-out
 * reaches zero. Each cycle of duration samples the position, rotation and size curves against the
 * pose cached in Start, and restarts the circle pulse. Change steps through assets, wrapping
 * around.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static DalbeNix.Orion.Orion;

public class UAHand : MonoBehaviour
{
	[Serializable]
	public class Asset
	{
		public Sprite sprite;

		public Vector2 offset;
	}

	[Header("Components")]
	public RectTransform self;

	public RectTransform pivot;

	public RectTransform imageRT;

	public RectTransform circleRT;

	public Image circleImage;

	public Image image;

	[Header("Animation")]
	public float lerp;

	[Command]
	public float size;

	[Command]
	public float circleSize;

	[Command]
	public float angle;

	public bool active;

	public Asset[] assets;

	[Header("Canned Animation Settings")]
	public float duration;

	public AnimationCurve rotationCurve;

	public AnimationCurve positionCurve;

	public AnimationCurve sizeCurve;

	private Vector3 pivotPosition;

	private Vector3 pivotRotation;

	private Vector3 pivotSize;

	private float timer;

	private float circleOpacity;

	private bool descending;

	private bool ascending;

	private int index;

	private void Start()
	{
		// Cached once, so the curves always offset from the pivot's starting pose and never
		// accumulate.
		pivotPosition = pivot.localPosition;
		pivotRotation = pivot.localEulerAngles;
		pivotSize = pivot.localScale;
		if (active)
		{
			Activate();
		}
		else
		{
			Deactivate();
		}
	}

	[Command]
	public void Activate()
	{
		active = true;
		ascending = true;
		descending = false;
		// Showing the pivot and resetting the timer restarts the motion cycle from its beginning.
		Begin();
	}

	[Command]
	public void Deactivate()
	{
		active = false;
		ascending = false;
		descending = true;
	}

	private void Update()
	{
		float dt = Time.unscaledDeltaTime;
		Color color = image.color;
		if (ascending)
		{
			color.a = Mathf.MoveTowards(color.a, 1f, lerp * dt);
			// Ascending clears itself once alpha reaches 1, and descending clears itself at 0.
			ascending = color.a < 1f;
		}
		if (descending)
		{
			color.a = Mathf.MoveTowards(color.a, 0f, lerp * dt);
			descending = color.a > 0f;
			if (!descending)
			{
				// The pivot is hidden only after the fade-out completes, so the hand stays visible
				// while fading.
				End();
			}
		}
		image.color = color;
		timer += dt;
		if (timer >= duration)
		{
			timer -= duration;
			// Each new cycle restarts the pulse at full opacity and zero circle scale.
			circleOpacity = 1f;
		}
		float t = timer / duration;
		pivot.localPosition = pivotPosition + new Vector3(0f, positionCurve.Evaluate(t));
		pivot.localEulerAngles = pivotRotation + new Vector3(0f, 0f, angle + rotationCurve.Evaluate(t));
		pivot.localScale = pivotSize * (size * sizeCurve.Evaluate(t));
		// Dividing by duration empties the pulse in exactly one cycle: with duration 2, opacity
		// drops 0.5 per second.
		circleOpacity = Mathf.MoveTowards(circleOpacity, 0f, dt / duration);
		// The circle grows from 0 to circleSize as it fades.
		circleRT.localScale = Vector3.one * (circleSize * (1f - circleOpacity));
		// Multiplied by the hand's alpha, so the circle also fades out with the hand.
		circleImage.color = new Color(circleImage.color.r, circleImage.color.g, circleImage.color.b, circleOpacity * color.a);
	}

	[Command]
	public void Change()
	{
		// Index starts at 0, so the first call shows assets[1], and the last entry wraps back to
		// 0.
		index = (index + 1) % assets.Length;
		image.sprite = assets[index].sprite;
		imageRT.anchoredPosition = assets[index].offset;
	}

	private void Begin()
	{
		pivot.gameObject.SetActive(true);
		timer = 0f;
	}

	private void End()
	{
		pivot.gameObject.SetActive(false);
	}
}
