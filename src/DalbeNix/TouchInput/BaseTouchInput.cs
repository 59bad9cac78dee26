using DalbeNix.Core.DesignPatterns;

namespace DalbeNix.TouchInput
{
	/// <summary>
	/// Base of a game's input, reached as a singleton. While enabled it gets every finger from
	/// TouchManager; ToggleState switches it off and on.
	/// </summary>
	public abstract class BaseTouchInput : Singleton<BaseTouchInput>
	{
		private TouchManager touchManager;

		public void ToggleState(bool _state)
		{
			this.enabled = _state;
		}

		protected virtual void OnEnable()
		{
			this.touchManager = TouchManager.Instance;
			this.touchManager.OnTouchDown += this.OnDown;
			this.touchManager.OnTouchHeld += this.OnHeld;
			this.touchManager.OnTouchUp += this.OnUp;
			this.touchManager.OnTap += this.OnTap;
			this.touchManager.OnSwipe += this.OnSwipe;
		}

		protected virtual void OnDisable()
		{
			// The manager may already be gone when everything is destroyed together.
			if (this.touchManager == null)
			{
				return;
			}
			this.touchManager.OnTouchDown -= this.OnDown;
			this.touchManager.OnTouchHeld -= this.OnHeld;
			this.touchManager.OnTouchUp -= this.OnUp;
			this.touchManager.OnTap -= this.OnTap;
			this.touchManager.OnSwipe -= this.OnSwipe;
		}

		protected abstract void OnDown(FingerTouch _finger);

		protected abstract void OnHeld(FingerTouch _finger);

		protected abstract void OnUp(FingerTouch _finger);

		protected abstract void OnTap(FingerTouch _finger);

		protected abstract void OnSwipe(SwipeInfo _swipe);
	}
}
