using UnityEngine;

namespace DalbeNix.TouchInput
{
	/// <summary>
	/// A finger lifted after moving at least TouchManager's swipe distance.
	/// </summary>
	public class SwipeInfo
	{
		public FingerTouch finger;

		/// <summary>
		/// Unit vector from where the finger landed to where it was lifted.
		/// </summary>
		public Vector2 direction
		{
			get
			{
				return this.finger.diff.normalized;
			}
		}
	}
}
