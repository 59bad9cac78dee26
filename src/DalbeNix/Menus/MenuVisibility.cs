using UnityEngine;

namespace DalbeNix.Menus
{
	/// <summary>
	/// Manages visibility by setting hidden the shown but not in foreground menus.
	/// </summary>
	public class MenuVisibility : MonoBehaviour
	{
		#region Attributes
		private Menu _menu = null;
		public bool InInvisibleList = false;
		#endregion
		#region Properties
		public Menu Menu
		{
			get { return this.CheckAndReturn(ref _menu); }
		}
		#endregion
	}
}
