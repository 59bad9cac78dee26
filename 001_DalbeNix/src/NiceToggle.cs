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

	private float p;

	public void Update()
	{
	}

	public void Teleport()
	{
	}

	public void Refresh()
	{
	}

	public void Initialize(bool b)
	{
	}

	public void Press()
	{
	}
}
