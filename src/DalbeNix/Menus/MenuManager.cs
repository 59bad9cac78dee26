/*
 * Keeps a registry of live menus, by name and in registration order, and coordinates showing,
 * hiding, input blocking and transition coroutines through one scene-wide singleton. GetMenu
 * returns a registered menu or instantiates one from the MenuList asset, while AddMenu and
 * RemoveMenu keep the dictionary and list in step. The derived menu lists are rebuilt from
 * menusInList on every read. InvisibleMode hides all but the newest displayed menu and later
 * re-shows them, using MenuVisibility flags as shared state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using DalbeNix.Core.DesignPatterns;
using DalbeNix.Menus.Transitions;

using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DalbeNix.Menus
{
	/// <summary>
	/// Singleton in charge of menus.
	/// </summary>
	public class MenuManager : Singleton<MenuManager>
	{
		#region Attributes
		// The menus
		protected Dictionary<string, Menu> menusInDictionnary = new Dictionary<string, Menu>();
		/// <summary>
		/// Same menus as the dictionary, in registration order; InvisibleMode treats the last
		/// displayed entry as the newest menu.
		/// </summary>
		protected List<Menu> menusInList = new List<Menu>();

		// Transitions
		[SerializeField, Header("Default transitions")]
		protected Transition transitionIn = null;
		[SerializeField]
		protected Transition transitionOut = null;

		// Menu list
		[SerializeField, Header("The list of the menus")]
		protected MenuList menuList = null;

		// To block mouse and keyboard
		protected GameObject blocker = null;
		/// <summary>
		/// Counter of outstanding Block calls; input counts as blocked while it is above zero, so
		/// nested Block and Unblock calls must balance.
		/// </summary>
		protected int block = 0;

		// To manage fast hide and show
		private bool _invisibleMode = false;
		/// <summary>
		/// Running transition coroutine per menu, keyed by GetInstanceID; an entry is removed when
		/// its wrapped routine finishes.
		/// </summary>
		private Dictionary<int, Coroutine> _transitioners = new Dictionary<int, Coroutine>();
        #endregion

        #region Properties
        public Dictionary<string, Menu> Menus { get { return menusInDictionnary; } }

		public List<Menu> MenusAsList { get { return menusInList; } }

		public Transition TransitionIn { get { return transitionIn; } }

		public Transition TransitionOut { get { return transitionOut; } }

		public MenuList MenuList { get { return menuList; } }
		
		protected bool isBlocked { get { return block > 0; } }

		public bool IsBlocked { get { return isBlocked || (blocker != null && blocker.activeInHierarchy); } }
        #endregion

        #region Awake
        /// <summary>
        /// Awake this instance.
        /// </summary>
        protected override void Awake()
		{
			base.Awake();
		}
		#endregion
		#region Menus management
		/// <summary>
		/// Gets the menu.
		/// </summary>
		/// <returns>The menu.</returns>
		/// <param name="name">Name.</param>
		public Menu GetMenu(string name)
		{
			if(menuList == null)
			{
				Debug.LogError("There is no menu list !");
				return null;
			}

			// Registered menus are returned as they are; otherwise each call instantiates a new
			// copy of the prefab.
			if(menusInDictionnary.ContainsKey(name))
				return menusInDictionnary[name];

			Menu prefab = menuList.GetPathFromName(name);

			if(prefab == null)
			{
				Debug.LogError(name + " is not in the menu list !");
				return null;
			}

            Menu temp = Instantiate(prefab);			
			temp.transform.SetParent(transform);
            // Parented to the manager and moved to the first sibling slot, so in a UI canvas the
            // new menu draws behind its siblings.
            temp.transform.SetAsFirstSibling();
			return temp;
		}

		public T GetMenu<T>() where T : Menu
		{
			return menusInList.Find(menu => menu is T) as T;
		}

		/// <summary>
		/// Adds the menu.
		/// </summary>
		/// <param name="menu">Menu.</param>
		public void AddMenu(Menu menu)
		{
			// It's already exist 
			if(menu == null || menusInDictionnary.ContainsKey(menu.name))
				return;

			// Keyed by the GameObject name, so a second menu with the same name is turned away by
			// the check above.
			menusInList.Add(menu);
			menusInDictionnary[menu.name] = menu;
		}

		/// <summary>
		/// Removes the menu.
		/// </summary>
		/// <param name="menu">Menu.</param>
		public void RemoveMenu(Menu menu)
		{
			if(menusInList.Contains(menu))
				menusInList.Remove(menu);

			if(menusInDictionnary.ContainsKey(menu.name))
				menusInDictionnary.Remove(menu.name);
		}

		/// <summary>
		/// Gets the menus (already instantiated).
		/// </summary>
		/// <value>The menu.</value>
		public List<Menu> DisplayedMenus
		{
			get
			{
				List<Menu> displayedMenus = new List<Menu>();

				for(int i = 0; i < menusInList.Count; i++)
				{
					Menu menu = menusInList[i];

					// A menu whose state is already Hidden or Closed still counts as displayed
					// while IsTransitioning is true.
					if((menu.state != Menu.State.Hidden && menu.state != Menu.State.Closed) || menu.IsTransitioning)
						displayedMenus.Add(menu);
				}

				return displayedMenus;
			}
		}

		private List<Menu> InInvisibleModeMenus
		{
			// Scans the whole scene for MenuVisibility components flagged by InvisibleMode,
			// without filtering by registration here.
			get { return FindObjectsOfType<MenuVisibility>().Where(menu => menu.InInvisibleList).Select(menu => menu.Menu).ToList(); }
		}

		public List<Menu> ShownOrAlmostMenus
		{
			get { return menusInList.Where(menu => menu.IsShownOrAlmost).ToList(); }
		}

		public List<Menu> HiddenOrAlmostMenus
		{
			get { return menusInList.Where(menu => menu.IsHiddenOrAlmost).ToList(); }
		}

		/// <summary>
		/// Hides all menus immediately.
		/// </summary>
		public void HideAllMenusImmediately()
		{
			for(int i = 0; i < menusInList.Count; i++)
				menusInList[i].Hide(true);
		}

		public void HideAllMenus(Action callback = null)
		{
			// Each hide callback counts down and calls the callback when the count reaches zero;
			// with nothing shown, the callback is called right away.
			int menuToHide = ShownOrAlmostMenus.Count;

			if(menuToHide == 0)
				callback.Call();

			for(int i = 0; i < menusInList.Count; i++)
				menusInList[i].Hide(() => { if(--menuToHide == 0) callback.Call(); });
        }

        public bool InvisibleMode
        {
            get { return _invisibleMode; }

            set
			{
				if(_invisibleMode == value)
					return;

				_invisibleMode = value;

				if(value)
				{
					// If no displayed menu is free of closing, the flag stays set but nothing is
					// hidden.
					Menu newest = DisplayedMenus.LastOrDefault(menu => !menu.IsClosing);

					if(newest == null)
						return;

					// Every other menu is flagged, then hidden through HideInvisibility if it has
					// a parent and was hidden less than two fixed timesteps ago, otherwise hidden
					// with Hide(true). Example: with a 0.02 s fixed step, a parented menu hidden
					// 0.03 s earlier takes the HideInvisibility path, since 0.03 < 0.04.
					menusInList.Where(menu => menu != newest).
					            DoForEach(menu => menu.GetComponent<MenuVisibility>().InInvisibleList = true).
					            DoForEach(menu => { if(menu.Parent != null && Time.time - menu.timeStampLastHidden < Time.fixedDeltaTime * 2) menu.HideInvisibility(); else menu.Hide(true); });
				}
				// return to normal visibility mode
				else
				{
					foreach(Menu menu in FindObjectsOfType<Menu>())
					{
						if(menu == null)
							continue;

						menu.GetComponent<MenuVisibility>().InInvisibleList = false;

						if(menu.IsShown || (!menu.IsClosed && !menu.enabled))
							continue;

						// Re-shows the menu and calls Back(true) from the Show callback, unless it
						// has a parent and was hidden within the last two fixed timesteps.
						if(menu.Parent == null || Time.time - menu.timeStampLastHidden >= Time.fixedDeltaTime * 2)
							menu.Show(() => menu.Back(true), true);
					}
				}
			}
        }
        #endregion

        #region Blocking
        /// <summary>
        /// Blocks mouse and keyboard inputs.
        /// </summary>
        public void Block()
		{
			block += 1;
		}

		public void Unblock(bool force = false)
		{
			if(force)
				block = 0;
			else if(block > 0)
				block -= 1;
		}
		#endregion
		#region Transitions
		/// <summary>
		/// Plays the transition.
		/// </summary>
		/// <param name="menu">Menu.</param>
		/// <param name="routine">Routine.</param>
		public void PlayTransition(Menu menu, System.Collections.IEnumerator routine)
		{
			StopTransition(menu);
			// A routine stopped by StopTransition never reaches the removal callback, so its entry
			// stays until the next PlayTransition for that menu overwrites it.
			_transitioners[menu.GetInstanceID()] = StartCoroutine(Run(routine, () => _transitioners.Remove(menu.GetInstanceID())));
		}

		/// <summary>
		/// Stops the transition.
		/// </summary>
		/// <param name="menu">Menu.</param>
		public void StopTransition(Menu menu)
		{
			int menuId = menu.GetInstanceID();

			if(_transitioners.ContainsKey(menuId) && _transitioners[menuId] != null)
				StopCoroutine(_transitioners[menuId]);
		}

		private System.Collections.IEnumerator Run(System.Collections.IEnumerator routine, Action callback = null)
		{
			// Steps the inner routine by hand and yields each value it produces, so the callback
			// runs only after the routine completes.
			while(routine.MoveNext())
				yield return routine.Current;
			callback.Call();
		}
		#endregion
	}
}
