namespace DalbeNix.Menus
{
	/// <summary>
	/// Menus of the menu list, each named as its menu.
	/// </summary>
	public enum MenuIndex
	{
		CHOOSE_LVL_MENU
	}
}
