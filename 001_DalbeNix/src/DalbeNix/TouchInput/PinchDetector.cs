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
			Touch touch = Input.GetTouch(0);
			Touch touch2 = Input.GetTouch(1);
			Vector2 vector = touch.position - touch.deltaPosition;
			Vector2 vector2 = touch2.position - touch2.deltaPosition;
			// Distance and angle between the two fingers, each against the frame before; a change
			// under its threshold counts as none.
			PinchDetector.pinchDistance = Vector2.Distance(touch.position, touch2.position);
			float num = PinchDetector.pinchDistance - Vector2.Distance(vector, vector2);
			if (Mathf.Abs(num) > minPinchDistance)
			{
				PinchDetector.pinchDistanceDelta = num * pinchRatio;
			}
			PinchDetector.turnAngle = PinchDetector.Angle(touch.position, touch2.position);
			// Wrapped into -pi..pi, so that crossing the 0 / 2 pi line is a small turn.
			float num2 = Mathf.Repeat(PinchDetector.turnAngle - PinchDetector.Angle(vector, vector2) + 3.1415927f, 6.2831855f) - 3.1415927f;
			if (Mathf.Abs(num2) > minTurnAngle)
			{
				PinchDetector.turnAngleDelta = num2 * pinchTurnRatio;
			}
		}

		private static float Angle(Vector2 pos1, Vector2 pos2)
		{
			float num = pos2.x - pos1.x;
			float num2 = pos2.y - pos1.y;
			float num3 = Mathf.Sqrt(num * num + num2 * num2);
			// Coincident points have no direction, so zero is returned rather than dividing by
			// zero.
			if (num3 == 0f)
			{
				return 0f;
			}
			float num4 = Mathf.Acos(num / num3);
			// Acos alone covers only 0 to pi, so a negative y is mirrored to span 0 to 2 pi.
			if (num2 < 0f)
			{
				return 6.2831855f - num4;
			}
			return num4;
		}

		private const float pinchTurnRatio = 1.5707964f;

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
