using System;
using UnityEngine.EventSystems;

public class ButtonEventTrigger : EventTrigger
{
	private bool on;

	public event Action down;

	public event Action up;

	public event Action released;

	public void Clear()
	{
	}

	public override void OnPointerDown(PointerEventData data)
	{
	}

	public override void OnPointerUp(PointerEventData data)
	{
	}

	public override void OnPointerEnter(PointerEventData eventData)
	{
	}

	public override void OnPointerExit(PointerEventData eventData)
	{
	}
}
