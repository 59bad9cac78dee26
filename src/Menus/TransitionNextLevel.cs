using DalbeNix.Menus;

namespace Menus
{
	/// <summary>
	/// Covers the screen on the way to the next level: whoever shows it loads the level when it is
	/// shown, and it then goes away.
	/// </summary>
	public class TransitionNextLevel : Menu
	{
		protected override void OnShowEnd()
		{
			Hide();
		}
	}
}
