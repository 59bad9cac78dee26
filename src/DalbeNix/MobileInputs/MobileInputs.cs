/*
 * A static input poller whose Tick must run once per frame, because it reads Unity's per-frame
 * button-down and button-up flags. With no onSwipe handler, Tick only reports taps and releases
 * when the mouse button is let go. With a handler, it refreshes the position and movement state
 * fields every frame, then runs one swipe at a time: pressing starts a new SwipeInfo, holding past
 * swipeMaxDuration cancels it, and releasing either finishes it (direction chosen, onSwipe and
 * onNextSwipe fired) or reports a tap. The onNext callbacks fire once and are then cleared.
 */
using UnityEngine;
using System;
namespace DalbeNix.MobileInputs
{
	public static class MobileInputs
	{
		public static bool log = false;
		public static float swipeMaxDuration = 1.0F;
		public static float swipeMinLength = 1.0F;
		/// <summary>
		/// The swipe in progress; Down replaces it on each press.
		/// </summary>
		private static SwipeInfo swipe = new SwipeInfo();
		public static Action<SwipeInfo> onSwipe = null;
		public static Action<SwipeInfo> onNextSwipe = null;
		public static Action<Vector2> onTap = null;
		public static Action<Vector2> onNextTap = null;
		public static Action<Vector2> onUp = null;
		public static Action<Vector2> onNextUp = null;
		[Header("States")] public static Vector2 position;
		public static Vector2 direction;
		public static Vector2 movement;
		public static Vector2 downPosition;
		public static bool down;
		public static bool hold;
		public static bool up;
		/// <summary>
		/// Position from the previous frame; a zero vector is treated as unset.
		/// </summary>
		private static Vector2 pFingerPosition;
		/// <summary>
		/// Seconds the current swipe has been held, reset by Down.
		/// </summary>
		private static float swipeTimer;
		public class SwipeInfo
		{
			public enum Direction
			{
				UP,
				RIGHT,
				DOWN,
				LEFT
			}
			public Vector2 start = new Vector2();
			public Vector2 end = new Vector2();
			public float angle = 0;
			public float length = 0;
			public Direction direction;
			public bool started;
			public bool ended;
			public bool cancelled;
			public void Cancel()
			{
				cancelled = true;
			}
			public void Start(Vector2 pos = new Vector2())
			{
				start = pos;
			}
			public void End(Vector2 pos = new Vector2())
			{
				end = pos;
			}
			public float Angle()
			{
				// Screen y grows upward, so up is 0: moving straight up gives atan2(-1,0) = -90,
				// plus 90 = 0; right gives 90; down gives 180; left gives atan2(0,-1) = 180, plus
				// 90 = 270.
				float angle = (float)(Math.Atan2((start.y - end.y), (end.x - start.x)) * 180 / Math.PI + 90);
				// Results below zero wrap into the range 270 to 360, for example -45 becomes 315
				// (up-left).
				if (angle < 0)
					angle = 360F - Math.Abs(angle) % 360;
				return angle;
			}
			public float Length()
			{
				return (end - start).magnitude;
			}
		}
		public static void Tick()
		{
			// Tap-only mode: no state fields are updated and no swipe is tracked.
			if (onSwipe == null)
			{
				if (!Input.GetMouseButtonUp(0))
					return;
				position = Input.mousePosition;
				onTap?.Invoke(position);
				onNextTap?.Invoke(position);
				onNextTap = null;
				onUp?.Invoke(position);
				onNextUp?.Invoke(position);
				onNextUp = null;
				return;
			}
			Vector2 cPosition = Input.mousePosition;
			// The first touch overrides the mouse position for the state fields, but swipe start
			// and end still read Input.mousePosition.
			if (Input.touchCount >= 1)
				cPosition = Input.GetTouch(0).position;
			if (Input.GetMouseButton(0))
				down = true;
			else down = false;
			hold = down && !Input.GetMouseButtonDown(0);
			up = Input.GetMouseButtonUp(0);
			// Seeds the previous position on the first frame so movement is not a jump from the
			// origin.
			if (pFingerPosition == new Vector2(0, 0))
				pFingerPosition = cPosition;
			position = cPosition;
			// Both values are measured before pFingerPosition moves on, so movement and direction
			// hold the same per-frame delta.
			movement = GetMovement(cPosition);
			direction = GetCurrentMovement();
			pFingerPosition = cPosition;
			if (log == true)
			{
				if (Input.GetMouseButtonDown(0))
				{
					Vector2 mousePosition = Input.mousePosition;
					Debug.Log("Swipe Pressed: " + mousePosition.x + " " + mousePosition.y);
				}
			}
			if (onSwipe != null)
			{
				if (Input.GetMouseButtonDown(0))
				{
					Vector2 mousePosition = Input.mousePosition;

					Down(mousePosition);
				}
				if (down)
				{
					if (swipe.started == true && swipe.cancelled != true)
					{
						// When the hold passes the limit, the swipe is marked cancelled and the
						// rest of that frame, including release handling, is skipped.
						swipeTimer += Time.deltaTime;
						if (swipeTimer >= swipeMaxDuration)
						{
							swipe.cancelled = true;
							return;
						}
					}
				}
				if (Input.GetMouseButtonUp(0))
				{
					Vector2 mousePosition = Input.mousePosition;
					// Distance is in screen pixels. With the default swipeMinLength of 1, a
					// release 0.5 px from the start counts as a tap and one 1 px away counts as a
					// swipe.
					float length = Vector2.Distance(swipe.start, mousePosition);
					if (length >= swipeMinLength)
						Up(mousePosition);
					else
					{
						onTap?.Invoke(mousePosition);
						onNextTap?.Invoke(mousePosition);
						onNextTap = null;
					}
					// Fires on every release, whether it was a swipe or a tap.
					onUp?.Invoke(mousePosition);
					onNextUp?.Invoke(mousePosition);
					onNextUp = null;
				}
			}
		}
		private static Vector2 GetMovement(Vector2 cPosition)
		{
			float x = cPosition.x - pFingerPosition.x;
			float y = cPosition.y - pFingerPosition.y;
			return new Vector2(x, y);
		}
		private static Vector2 GetCurrentMovement()
		{
			float x = position.x - pFingerPosition.x;
			float y = position.y - pFingerPosition.y;
			return new Vector2(x, y);
		}
		private static void Down(Vector2 pos = new Vector2())
		{
			if (onSwipe == null)
				return;
			downPosition = pos;
			// Each press gets a fresh object, so a SwipeInfo passed to an earlier handler is not
			// changed by later swipes.
			swipe = new SwipeInfo();
			swipe.started = true;
			swipe.Start(pos);
			swipeTimer = 0;
		}
		private static void Up(Vector2 pos = new Vector2())
		{
			if (onSwipe == null)
				return;
			if (swipe == null)
				return;
			// Ignores a release with no matching press, for example a second Up after the flags
			// were reset.
			if (swipe.started != true)
				return;
			if (swipe.cancelled == true)
			{
				// A timed-out swipe is dropped silently and its flag is cleared.
				swipe.cancelled = false;
				return;
			}
			swipe.End(pos);
			swipe.ended = true;
			swipe.length = swipe.Length();
			swipe.angle = swipe.Angle();
			// Branch order decides the boundaries: 45 counts as UP, 135 as RIGHT, 225 as DOWN and
			// 315 as UP.
			if ((swipe.angle >= 315F) || (swipe.angle <= 45F))
				swipe.direction = SwipeInfo.Direction.UP;
			else if ((swipe.angle >= 45F) && (swipe.angle <= 135F))
				swipe.direction = SwipeInfo.Direction.RIGHT;
			else if ((swipe.angle >= 135F) && (swipe.angle <= 225F))
				swipe.direction = SwipeInfo.Direction.DOWN;
			else if ((swipe.angle >= 225F) && (swipe.angle <= 315F))
				swipe.direction = SwipeInfo.Direction.LEFT;
			swipe.cancelled = false;
			swipe.started = false;
			onSwipe?.Invoke(swipe);
			onNextSwipe?.Invoke(swipe);
			onNextSwipe = null;
		}
	}
}
