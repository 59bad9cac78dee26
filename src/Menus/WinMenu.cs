/*
 * Victory screen. When it is shown, it writes the player's level number and refreshes the level
 * bar, and its Next action asks the game manager for the next level. The number is read from
 * PlayerLevel when the menu is shown. Whether it names the level just won or the next one depends
 * on when the game manager advances that value.
 */
using TMPro;
using Il2CppDummyDll;
using DalbeNix;
using DalbeNix.Menus;
using Telbetor.Mayo.Dto;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Game;

namespace Menus
{
	[Token(Token = "0x2000020")]
	public class WinMenu : Menu
	{
		[Token(Token = "0x60000C9")]
		[Address(RVA = "0xFB6D84", Offset = "0xFB6D84", VA = "0xFB6D84", Slot = "4")]
		protected override void OnShowStart()
		{
			SetCurrentLevelText(GameManager.Instance.PlayerLevel);
			levelBar.UpdateDisplays();
		}

		[Token(Token = "0x60000CA")]
		[Address(RVA = "0xFB6DB8", Offset = "0xFB6DB8", VA = "0xFB6DB8", Slot = "5")]
		protected override void OnShowEnd()
		{
		}

		[Token(Token = "0x60000CB")]
		[Address(RVA = "0xFB6DC0", Offset = "0xFB6DC0", VA = "0xFB6DC0", Slot = "6")]
		protected override void OnHideStart()
		{
		}

		[Token(Token = "0x60000CC")]
		[Address(RVA = "0xFB6DC8", Offset = "0xFB6DC8", VA = "0xFB6DC8", Slot = "7")]
		protected override void OnHideEnd()
		{
		}

		[Token(Token = "0x60000CD")]
		[Address(RVA = "0xFB6DD0", Offset = "0xFB6DD0", VA = "0xFB6DD0")]
		public void Next()
		{
			// All work of moving on is left to the game manager, and the menu keeps no state of
			// its own.
			GameManager.Instance.NextLevel();
		}

		[Token(Token = "0x60000CE")]
		[Address(RVA = "0xFB6EA0", Offset = "0xFB6EA0", VA = "0xFB6EA0")]
		public void SetCurrentLevelText(int _index)
		{
			// One is added for display: _index 0 reads Level 1, and 2 reads Level 3.
			currentLevelText.text = "Level " + (_index + 1);
		}

		[Token(Token = "0x60000CF")]
		[Address(RVA = "0xFB6F60", Offset = "0xFB6F60", VA = "0xFB6F60")]
		public WinMenu()
		{
		}

		[SerializeField]
		[Token(Token = "0x40000B0")]
		[FieldOffset(Offset = "0x3C")]
		private TextMeshProUGUI currentLevelText;

		[SerializeField]
		[Token(Token = "0x40000B1")]
		[FieldOffset(Offset = "0x40")]
		private LevelBar levelBar;

		public float delayTransitionToNextWorld;

		public float delayTransitionToNextLevel;
	}
}
