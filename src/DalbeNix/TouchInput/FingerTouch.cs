/*
 * Holds one finger's tracked state. The derived properties subtract stored positions, giving
 * movement since the previous frame (delta) and since the start (diff).
 */
using UnityEngine;

namespace DalbeNix.TouchInput
{
	// Token: 0x02000040 RID: 64
	public class FingerTouch
	{
		public Vector2 delta
		{
			get
			{
				return this.current - this.previous;
			}
		}

		public Vector2 diff
		{
			get
			{
				return this.current - this.start;
			}
		}

		public int id;

		public Vector2 current;

		public Vector2 previous;

		public Vector2 start;

		public float holdDuration;

		public bool isOverUI;
	}
}
