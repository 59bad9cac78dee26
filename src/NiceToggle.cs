/*
 * Drives a sliding two-state switch: value holds the state, progress eases toward 1 or 0 each
 * frame, and Refresh places the knob and blends colours from progress. Press only flips value and
 * notifies pressed, and Update then animates toward the new state. Initialize sets the state and
 * jumps straight to it.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NiceToggle : MonoBehaviour
{
	[Serializable]
	public class StateSettings
	{
		public string text;

		public Color textColor;

		public Color backColor;
	}

	[Header("Components")]
	public Image centerImage;

	public RectTransform centerRT;

	public Image backImage;

	public RectTransform backRT;

	public TMP_Text text;

	[Header("Settings true")]
	public StateSettings trueSet;

	public StateSettings falseSet;

	private float offset;

	public Action<bool> pressed;

	private bool value;

	private Color backColor;

	private Color textColor;

	private float position;

	private float progress;

	public void Update()
	{
		// Moves 4 units per second of unscaled time, so a full switch takes 0.25 s even while the
		// game is paused.
		progress = Mathf.MoveTowards(progress, value ? 1f : 0f, 4f * Time.unscaledDeltaTime);
		Refresh();
	}

	public void Teleport()
	{
		progress = value ? 1f : 0f;
		Refresh();
	}

	public void Refresh()
	{
		// Half the free travel: a 100-wide track with a 40-wide knob gives 30, so the knob slides
		// from -30 to 30.
		offset = (backRT.rect.width - centerRT.rect.width) / 2f;
		position = Mathf.Lerp(-offset, offset, progress);
		centerRT.anchoredPosition = new Vector2(position, centerRT.anchoredPosition.y);
		backColor = Color.Lerp(falseSet.backColor, trueSet.backColor, progress);
		textColor = Color.Lerp(falseSet.textColor, trueSet.textColor, progress);
		backImage.color = backColor;
		text.color = textColor;
		// The label switches at once, while the colours are still blending.
		text.text = value ? trueSet.text : falseSet.text;
	}

	public void Initialize(bool b)
	{
		value = b;
		Teleport();
	}

	public void Press()
	{
		value = !value;
		pressed?.Invoke(value);
	}
}
