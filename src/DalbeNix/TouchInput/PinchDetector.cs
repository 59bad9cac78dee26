/*
 * Reads the first two active touches and publishes, through static fields, the distance and angle
 * between them and how much each changed since the last frame. CalculatePinch zeroes both deltas
 * and the distance first, so with fewer than two touches they read zero. turnAngle is not reset,
 * so it keeps its last value.
 */
using UnityEngine;

namespace DalbeNix.TouchInput
{
	// Token: 0x02000049 RID: 73
	public class PinchDetector
	{
		public static void CalculatePinch()
		{
			PinchDetector.turnAngleDelta = 0f;
			PinchDetector.pinchDistance = PinchDetector.pinchDistanceDelta = 0f;
			if (Input.touchCount < 2)
			{
				return;
			}
			Touch firstTouch = Input.GetTouch(0);
			Touch secondTouch = Input.GetTouch(1);
			// The previous positions are rebuilt by subtracting each touch's deltaPosition, so no
			// state from earlier calls is needed.
			Vector2 firstPrevious = firstTouch.position - firstTouch.deltaPosition;
			Vector2 secondPrevious = secondTouch.position - secondTouch.deltaPosition;
			// Distance and angle between the two fingers, each against the frame before; a change
			// under its threshold counts as none.
			PinchDetector.pinchDistance = Vector2.Distance(firstTouch.position, secondTouch.position);
			float distanceChange = PinchDetector.pinchDistance - Vector2.Distance(firstPrevious, secondPrevious);
			if (Mathf.Abs(distanceChange) > minPinchDistance)
			{
				PinchDetector.pinchDistanceDelta = distanceChange * pinchRatio;
			}
			PinchDetector.turnAngle = PinchDetector.Angle(firstTouch.position, secondTouch.position);
			// Wrapped into -pi..pi, so that crossing the 0 / 2 pi line is a small turn.
			float angleChange = Mathf.Repeat(PinchDetector.turnAngle - PinchDetector.Angle(firstPrevious, secondPrevious) + Mathf.PI, Mathf.PI * 2f) - Mathf.PI;
			// E.g. the angle goes from 6.2 to 0.1 radians: the wrapped change is 0.183, above 0.1,
			// so turnAngleDelta = 0.183 × π/2 ≈ 0.288.
			if (Mathf.Abs(angleChange) > minTurnAngle)
			{
				PinchDetector.turnAngleDelta = angleChange * pinchTurnRatio;
			}
		}

		private static float Angle(Vector2 pos1, Vector2 pos2)
		{
			float dx = pos2.x - pos1.x;
			float dy = pos2.y - pos1.y;
			float length = Mathf.Sqrt(dx * dx + dy * dy);
			// When the fingers are at the same point, the angle is 0, which avoids dividing by
			// zero.
			if (length == 0f)
			{
				return 0f;
			}
			float angle = Mathf.Acos(dx / length);
			// Acos only covers 0..π, so points below the first finger are mirrored into π..2π. For
			// dx=0, dy=-1, the result is 2π − π/2 = 3π/2.
			if (dy < 0f)
			{
				return Mathf.PI * 2f - angle;
			}
			return angle;
		}

		private const float pinchTurnRatio = Mathf.PI / 2f;

		private const float minTurnAngle = 0.1f;

		private const float pinchRatio = 1f;

		private const float minPinchDistance = 0.1f;

		private const float panRatio = 1f;

		private const float minPanDistance = 0.1f;

		private const float minSwipeDistance = 0.1f;

		public static float turnAngleDelta;

		public static float turnAngle;

		public static float pinchDistanceDelta;

		public static float pinchDistance;

	}
}
