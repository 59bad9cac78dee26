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

		private bool showNewWorld = false;
		private bool showNewStyle = false;


		protected override void OnShowStart() {
		}

        public void ShowPopup()
		{
        }

        IEnumerator PopupRoutine()
        {
            yield return null;
        }

        void PreparePopupStyle(Game.LevelConfig config)
        {
        }

        void PreparePopupWorld(LevelSequenceByWorld.World world)
        {
        }

        protected override void OnShowEnd() {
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
