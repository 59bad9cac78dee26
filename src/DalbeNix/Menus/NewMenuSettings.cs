/*
 * Holds on/off options for a new menu, most paired with a target asset folder, as an asset made
 * from the Create menu and read through getters only. Every path field starts from a private
 * constant default that the Inspector can override per asset.
 */
using UnityEngine;

namespace DalbeNix.Menus
{
	/// <summary>
	/// Data container of a menu.
	/// </summary>
	[CreateAssetMenu(fileName = "new_menu.asset")]
	public class NewMenuSettings : ScriptableObject
	{
		#region Attributes
		/// <summary>
		/// Public default folder and file name for this settings asset; the file name equals the
		/// fileName given to CreateAssetMenu above.
		/// </summary>
		public static readonly string DefaultSettingsPath = "Assets/_Game/Scripts/Editor/MenuGenerator/Settings/";
		public static readonly string DefaultSettingsName = "new_menu.asset";

		[SerializeField]
		private bool _addToMenuList = false;
		/// <summary>
		/// Path fields are initialised from these constants, so only assets created after a
		/// constant changes pick up the new folder.
		/// </summary>
		private const string DEFAULT_MENULIST_PATH = "Assets/_Game/Scripts/Menus/MenuLists";
		[SerializeField]
		private string _menuListPath = DEFAULT_MENULIST_PATH;

		[SerializeField, Space(20)]
		private bool _createScriptFile = false;
		private const string DEFAULT_SCRIPT_FILE_PATH = "Assets/_Game/Scripts/Menus";
		[SerializeField]
		private string _scriptFilePath = DEFAULT_SCRIPT_FILE_PATH;

		[SerializeField, Space(20)]
		private bool _createPrefab = false;
		private const string DEFAULT_PREFAB_PATH = "Assets/_Game/Prefabs/Menus";
		[SerializeField]
		private string _prefabPath = DEFAULT_PREFAB_PATH;

		/// <summary>
		/// A flag alone, with no folder paired with it, unlike the three options above.
		/// </summary>
		[SerializeField, Space(20)]
		private bool _createSafeArea = false;
		#endregion
		#region Properties
		public bool AddToMenuList { get { return _addToMenuList; } }

		public string MenuListPath { get { return _menuListPath; } }

		public bool CreateScriptFile { get { return _createScriptFile; } }

		public string ScriptFilePath { get { return _scriptFilePath; } }

		public bool CreatePrefab { get { return _createPrefab; } }

		public string PrefabPath { get { return _prefabPath; } }

		public bool CreateSafeArea { get { return _createSafeArea; } }
        #endregion
    }
}
