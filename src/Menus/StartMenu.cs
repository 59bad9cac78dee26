/*
 * Start screen of a level. Showing it reveals the boss sign on boss levels. EnterGame hides it,
 * fills the game menu's level number and opponent name, shows that menu and starts the game.
 * FightInput adds its Begin as a listener on startButton, so the fight is reset by a press of that
 * button.
 */
using DG.Tweening;
using Il2CppDummyDll;
using DalbeNix;
using DalbeNix.Menus;
using UnityEngine;
using UnityEngine.UI;
using Game;

namespace Menus
{
	[Token(Token = "0x200001F")]
	public class StartMenu : Menu
	{
		[Token(Token = "0x60000C3")]
		[Address(RVA = "0xFB0060", Offset = "0xFB0060", VA = "0xFB0060", Slot = "4")]
		protected override void OnShowStart()
		{
			// Level.currentConfig must be set before this menu is shown.
			bossFightSign.SetActive(Level.currentConfig.boss);
		}

		[Token(Token = "0x60000C4")]
		[Address(RVA = "0xFB0068", Offset = "0xFB0068", VA = "0xFB0068", Slot = "5")]
		protected override void OnShowEnd()
		{
		}

		[Token(Token = "0x60000C5")]
		[Address(RVA = "0xFB0070", Offset = "0xFB0070", VA = "0xFB0070", Slot = "6")]
		protected override void OnHideStart()
		{
		}

		[Token(Token = "0x60000C6")]
		[Address(RVA = "0xFB0078", Offset = "0xFB0078", VA = "0xFB0078", Slot = "7")]
		protected override void OnHideEnd()
		{
		}

		[Token(Token = "0x60000C7")]
		[Address(RVA = "0xFB0080", Offset = "0xFB0080", VA = "0xFB0080")]
		public void EnterGame()
		{
			Hide();
			GameUI gameUI = MenuManager.Instance.GetMenu<GameUI>();
			// The shown number is PlayerLevel + 1, so a PlayerLevel of 4 reads Level 5.
			gameUI.SetCurrentLevelText("Level " + (GameManager.Instance.PlayerLevel + 1));
			gameUI.SetOpponentNameText(Level.currentConfig.opponentName);
			gameUI.Show();
			GameManager.Instance.StartGame();
		}

		[Token(Token = "0x60000C8")]
		[Address(RVA = "0xFB0184", Offset = "0xFB0184", VA = "0xFB0184")]
		public StartMenu()
		{
		}

		[Token(Token = "0x40000AE")]
		[FieldOffset(Offset = "0x3C")]
		public Button startButton;

		[Token(Token = "0x40000AF")]
		[FieldOffset(Offset = "0x40")]
		public GameObject bossFightSign;
	}
}
