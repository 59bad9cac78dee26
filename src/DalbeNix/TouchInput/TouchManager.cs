using DalbeNix.Core.DesignPatterns;
using System.Collections.Generic;
using UnityEngine;

namespace DalbeNix.TouchInput
{
	/// <summary>
	/// Reads the touches each frame (the mouse when there are none) and hands every finger on:
	/// down, held, up, then a swipe if it moved far enough or else a tap. It also ticks
	/// MobileInputs and PinchDetector, which nothing else runs each frame.
	/// </summary>
	public class TouchManager : Singleton<TouchManager>
	{
		[SerializeField]
		private float swipeMinDistance = 50f;

		/// <summary>
		/// A finger landing while no other is down.
		/// </summary>
		public System.Action<FingerTouch> OnFirstTouchDown;
		public System.Action<FingerTouch> OnTouchDown;
		public System.Action<FingerTouch> OnTouchHeld;
		public System.Action<FingerTouch> OnTouchUp;
		public System.Action<FingerTouch> OnTap;
		public System.Action<SwipeInfo> OnSwipe;

		private readonly Dictionary<int, FingerTouch> fingers = new Dictionary<int, FingerTouch>();

		private void Update()
		{
			MobileInputs.MobileInputs.Tick();
			PinchDetector.CalculatePinch();

			Touch[] _touches = Input.touches;
			if (_touches.Length == 0 && (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0)))
			{
				_touches = new[] { new Touch { position = Input.mousePosition, phase = Input.GetMouseButtonUp(0) ? TouchPhase.Ended : TouchPhase.Moved } };
			}

			foreach (Touch _touch in _touches)
			{
				bool _isNew = !this.fingers.TryGetValue(_touch.fingerId, out FingerTouch _finger);
				if (_isNew)
				{
					_finger = new FingerTouch { id = _touch.fingerId, start = _touch.position, previous = _touch.position, current = _touch.position };
					this.fingers[_finger.id] = _finger;
					if (this.fingers.Count == 1)
					{
						OnFirstTouchDown?.Invoke(_finger);
					}
					OnTouchDown?.Invoke(_finger);
				}
				else
				{
					_finger.previous = _finger.current;
					_finger.current = _touch.position;
					_finger.holdDuration += Time.deltaTime;
				}

				if (_touch.phase == TouchPhase.Ended || _touch.phase == TouchPhase.Canceled)
				{
					this.fingers.Remove(_finger.id);
					OnTouchUp?.Invoke(_finger);
					if (_finger.diff.magnitude >= this.swipeMinDistance)
					{
						OnSwipe?.Invoke(new SwipeInfo { finger = _finger });
					}
					else
					{
						OnTap?.Invoke(_finger);
					}
				}
				else if (!_isNew)
				{
					OnTouchHeld?.Invoke(_finger);
				}
			}
		}
	}
}
