using System.Collections.Generic;
using UnityEngine;

namespace DalbeNix.Menus
{
	/// <summary>
	/// The prefabs of the menus the MenuManager makes when they are missing.
	/// </summary>
	public class MenuList : ScriptableObject
	{
		#region Attributes
		[SerializeField]
		private List<Menu> menus = new List<Menu>();
		#endregion

		/// <summary>
		/// Gets the prefab of the menu of that name (null if there is none).
		/// </summary>
		/// <param name="name">Name.</param>
		public Menu GetPathFromName(string name)
		{
			return menus.Find(menu => menu.name == name);
		}
	}
}
