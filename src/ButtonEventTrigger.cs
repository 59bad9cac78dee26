/*
 * Relays Unity pointer callbacks as C# events: down on every press, up on every release, and
 * released only when the pointer has not exited the element since it last entered or was pressed.
 */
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
		down = null;
		up = null;
		released = null;
	}

	public override void OnPointerDown(PointerEventData data)
	{
		on = true;
		down?.Invoke();
	}

	public override void OnPointerUp(PointerEventData data)
	{
		up?.Invoke();
		// Is cleared on exit, so dragging off the element before letting go fires up but not
		// released.
		if (on)
		{
			released?.Invoke();
		}
	}

	public override void OnPointerEnter(PointerEventData eventData)
	{
		on = true;
	}

	public override void OnPointerExit(PointerEventData eventData)
	{
		on = false;
	}
}
