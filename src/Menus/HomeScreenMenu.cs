/*
 * Fills the home screen for the player's current level, then runs its pop-ups. On show start it
 * writes the world's one-based number, name and icon, and refreshes the level bar. It also decides
 * whether a new-world and a new-style pop-up are due, and hides both pop-ups and the go button.
 * When the show ends, a coroutine opens each due pop-up in turn and waits for other code to close
 * it before it reveals the go button. Close records the level-choice menu in the menu history and
 * shows it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DalbeNix;
using DalbeNix.Menus;
using DalbeNix.LevelManager.Levels.LevelSequences;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

namespace Menus
{
	public class HomeScreenMenu : Menu {
		
		[SerializeField]
		private TextMeshProUGUI worldNumber;
		[SerializeField]
		private TextMeshProUGUI worldName;
		[SerializeField]
		private Image worldImage;
		[SerializeField]
		private Game.LevelBar bar;
		[SerializeField]
		private GameObject popupWorld;
		[SerializeField]
		private GameObject popupStyle;
		[SerializeField]
		private GameObject claimButton;
		[SerializeField]
		private GameObject goButton;
		[SerializeField]
		private List<Game.AttackItem> items;
		
		[SerializeField]
		private TextMeshProUGUI StyleName;
		[SerializeField]
		private TextMeshProUGUI worldNamePopup;
		[SerializeField]
		private Image worldImagePopup;

		/// <summary>
		/// These are set in OnShowStart and read by PopupRoutine, so a ShowPopup before any show
		/// sees both as false and only reveals the go button.
		/// </summary>
		private bool showNewWorld = false;
		private bool showNewStyle = false;


		protected override void OnShowStart() {
			var levelManager = DalbeNix.LevelManager.LevelManager.Instance;
			var world = Game.Level.currentConfig.level.worldRef;
			// GetWorldIndex gives a zero-based index for the player's level, which is shown
			// one-based: index 2 reads World 3.
			int worldIndex = levelManager.SequencesTable.GetSequenceOfType<LevelSequenceByWorld>().GetWorldIndex(levelManager.CurrentPlayerLevel.Level);

			worldNumber.text = "World " + (worldIndex + 1);
			worldName.text = world.worldName;
			worldImage.sprite = world.worldIcon;
			bar.UpdateDisplays();

			// A world is new on its first level (the first world is not); a style is new when the
			// level's config brings one.
			showNewWorld = worldIndex > 0 && levelManager.CurrentPlayerLevel.Position == world.firstPositionLevel;
			showNewStyle = Game.Level.currentConfig.newStyle;
			popupWorld.SetActive(false);
			popupStyle.SetActive(false);
			goButton.SetActive(false);
		}

        public void ShowPopup()
		{
			StartCoroutine(PopupRoutine());
        }

        /// <summary>
        /// The new world's pop-up, then the new style's, each until it is closed; then the way on.
        /// </summary>
        IEnumerator PopupRoutine()
        {
			if (showNewWorld)
			{
				PreparePopupWorld(Game.Level.currentConfig.level.worldRef);
				popupWorld.SetActive(true);
				// Nothing in this routine closes the pop-up, so the go button stays hidden until
				// other code deactivates it.
				yield return new WaitUntil(() => !popupWorld.activeSelf);
			}

			if (showNewStyle)
			{
				PreparePopupStyle(Game.Level.currentConfig);
				popupStyle.SetActive(true);
				claimButton.SetActive(true);
				yield return new WaitUntil(() => !popupStyle.activeSelf);
			}

			goButton.SetActive(true);
        }

        void PreparePopupStyle(Game.LevelConfig config)
        {
			StyleName.text = config.styleName;
			// With 5 slots and 3 attacks, slots 0 to 2 show attacks 0 to 2 and slots 3 and 4 are
			// hidden; any attacks past the slot count go unshown.
			for (int i = 0; i < items.Count; i++)
			{
				bool shown = i < config.playerAttacks.Count;
				items[i].gameObject.SetActive(shown);
				if (shown)
					items[i].Initialize(config.playerAttacks[i]);
			}
        }

        void PreparePopupWorld(LevelSequenceByWorld.World world)
        {
			worldNamePopup.text = world.worldName;
			worldImagePopup.sprite = world.worldIcon;
        }

        protected override void OnShowEnd() {
			ShowPopup();
		}

		protected override void OnHideStart() {
		}

		protected override void OnHideEnd()
		{
		}

		public void Close()
		{
			Menu.AddMenuToHistoryEnabled(MenuIndex.CHOOSE_LVL_MENU);
			Menu.GetMenu(MenuIndex.CHOOSE_LVL_MENU).Show();
		}
		}
}
