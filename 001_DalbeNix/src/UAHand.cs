using System;
using UnityEngine;
using UnityEngine.UI;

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
	}

	[Command]
	public void Activate()
	{
	}

	[Command]
	public void Deactivate()
	{
	}

	private void Update()
	{
	}

	[Command]
	public void Change()
	{
	}

	private void Begin()
	{
	}

	private void End()
	{
	}
}
