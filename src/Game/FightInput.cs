/*
 * Builds the player's attack buttons for the current level and routes their taps to the player's
 * fighter, with cooldown bars and a combo counter on screen. Start takes the combo text and
 * animator from the game menu and hooks Begin to the start button. Begin reads the level config,
 * rebuilds the buttons, and either launches at once or waits for the tutorial tap. The player's
 * Fighter registers itself as playerFighter and calls back into StartCooldown, UpdateCombo and
 * EndCombo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Il2CppDummyDll;
using Menus;
using DalbeNix;
using DalbeNix.Menus;

namespace Game
{
	[Token(Token = "0x2000026")]
	public class FightInput : MonoBehaviour
	{
		[Token(Token = "0x60000D9")]
		[Address(RVA = "0xF993C0", Offset = "0xF993C0", VA = "0xF993C0")]
		private void Start()
		{
			// These references must be set before Begin runs, because Begin calls EndCombo, which
			// writes to combotext.
			gameUI = MenuManager.Instance.GetMenu<GameUI>();
			combotext = gameUI.combotext;
			ComboAnimator = gameUI.ComboAnimator;

			// The start menu's button begins the fight as it enters the game.
			MenuManager.Instance.GetMenu<StartMenu>().startButton.onClick.AddListener(Begin);
		}

		[Token(Token = "0x60000DA")]
		[Address(RVA = "0xF99540", Offset = "0xF99540", VA = "0xF99540")]
		public void Begin()
		{
			// Stops buffer clears and cooldown bars left from a previous fight, so they can't act
			// on the rebuilt button list.
			StopAllCoroutines();
			config = Level.currentConfig;
			tuto = config.tuto;
			launch = false;
			buffer = 0;
			EndCombo();
			gameUI.newStyle.SetActive(config.newStyle);
			DisplayButtons();

			// A tutorial waits for the tap on the button it points at.
			gameUI.ShowTuto(tuto);
			if (!tuto)
				StartGame();
		}

		[Token(Token = "0x60000DB")]
		[Address(RVA = "0xF9A114", Offset = "0xF9A114", VA = "0xF9A114")]
		private void StartGame()
		{
			launch = true;
			gameUI.ShowTuto(false);
			// The pointer is hidden on every button once the fight is live.
			attackButtons.DoForEach(button => button.tutoUi.SetActive(false));
		}

		[Token(Token = "0x60000DC")]
		[Address(RVA = "0xF99FFC", Offset = "0xF99FFC", VA = "0xF99FFC")]
		private void DisplayButtons()
		{
			Transform _parent = gameUI.fightInputs.transform;
			// Destroy takes effect at the end of the frame, so the old buttons still sit under the
			// parent until then.
			foreach (Transform _child in _parent)
				Destroy(_child.gameObject);

			// One button for each of the level's attacks, then empty places up to three.
			attackButtons = new List<AttackButton>();
			for (int i = 0; i < config.playerAttacks.Count; i++)
			{
				// Copies the loop counter so each listener captures its own index, not the last
				// value of i.
				int _index = i;
				AttackButton _button = Instantiate(AttackButtonPrefab, _parent);
				_button.name = config.playerAttacks[i].AttackName;
				_button.Initialize(config.playerAttacks[i], tuto && i == config.tutoButtonIndex);
				_button.OnDown.AddListener(() => Attack(_index));
				attackButtons.Add(_button);
			}
			// For example, two attacks give two buttons and one empty slot; four attacks give no
			// empty slot.
			for (int i = attackButtons.Count; i < 3; i++)
				Instantiate(EmptyButtonPrefab, _parent);
		}

		[Token(Token = "0x60000DD")]
		[Address(RVA = "0xF9A284", Offset = "0xF9A284", VA = "0xF9A284")]
		private void Attack(int index)
		{
			if (!launch)
			{
				// Before launch, only the tutorial's highlighted button is accepted, and that tap
				// both starts the game and performs its attack.
				if (index != config.tutoButtonIndex)
					return;
				StartGame();
			}

			// Taps that come in the same frame (several fingers) make one attack.
			if (buffer > 0)
				return;
			// The buffer is taken even if the fighter then refuses the attack for being hurt, not
			// ready or cooling down.
			buffer++;
			StartCoroutine(ClearBuffer());

			playerFighter.PerformAttack(index);
		}

		[Token(Token = "0x60000DE")]
		[Address(RVA = "0xF9A718", Offset = "0xF9A718", VA = "0xF9A718")]
		public void UpdateCombo(int count)
		{
			// The combo shows from the second hit on.
			if (count < 2)
				return;
			combotext.text = "Combo x" + count;
			ComboAnimator.SetTrigger("Combo");
		}

		[Token(Token = "0x60000DF")]
		[Address(RVA = "0xF9A7F0", Offset = "0xF9A7F0", VA = "0xF9A7F0")]
		public void StartCooldown(int index, float duration)
		{
			// The index of a button matches the index of its attack, because the buttons are built
			// in the order of config.playerAttacks.
			StartCoroutine(CoolDown(index, attackButtons[index].slider, duration));
		}

		[Token(Token = "0x60000E0")]
		[Address(RVA = "0xF9A6B4", Offset = "0xF9A6B4", VA = "0xF9A6B4")]
		[AttributeAttribute(Name = "IteratorStateMachineAttribute", RVA = "0x301DDC", Offset = "0x301DDC")]
		private IEnumerator ClearBuffer()
		{
			yield return null;
			buffer = 0;
		}

		[Token(Token = "0x60000E1")]
		[Address(RVA = "0xF9A8A0", Offset = "0xF9A8A0", VA = "0xF9A8A0")]
		[AttributeAttribute(Name = "IteratorStateMachineAttribute", RVA = "0x301E48", Offset = "0x301E48")]
		private IEnumerator CoolDown(int index, Slider slider, float coolDown)
		{
			// The slider empties as the attack comes back.
			attackButtons[index].interactable = false;
			for (float _time = 0f; _time < coolDown; _time += Time.deltaTime)
			{
				// For a 2 s cooldown, the bar reads 1 - 1/2 = 0.5 after one second.
				slider.value = 1f - _time / coolDown;
				yield return null;
			}
			// Set exactly to zero, because the loop exits before _time reaches the full cooldown.
			slider.value = 0f;
			attackButtons[index].interactable = true;
		}

		[Token(Token = "0x60000E2")]
		[Address(RVA = "0xF9A994", Offset = "0xF9A994", VA = "0xF9A994")]
		internal void EndCombo()
		{
			combotext.text = "";
		}

		[Token(Token = "0x40000DA")]
		[FieldOffset(Offset = "0xC")]
		private List<AttackButton> attackButtons;

		[SerializeField]
		[Token(Token = "0x40000DB")]
		[FieldOffset(Offset = "0x10")]
		private AttackButton AttackButtonPrefab;

		[SerializeField]
		[Token(Token = "0x40000DC")]
		[FieldOffset(Offset = "0x14")]
		private GameObject EmptyButtonPrefab;

		[Token(Token = "0x40000DD")]
		[FieldOffset(Offset = "0x18")]
		private LevelConfig config;

		[Token(Token = "0x40000DE")]
		[FieldOffset(Offset = "0x1C")]
		public Fighter playerFighter;

		[Token(Token = "0x40000DF")]
		[FieldOffset(Offset = "0x20")]
		private TextMeshProUGUI combotext;

		[Token(Token = "0x40000E0")]
		[FieldOffset(Offset = "0x24")]
		private Animator ComboAnimator;

		[Token(Token = "0x40000E1")]
		[FieldOffset(Offset = "0x28")]
		private GameUI gameUI;

		[Token(Token = "0x40000E2")]
		[FieldOffset(Offset = "0x2C")]
		private bool tuto;

		[Token(Token = "0x40000E3")]
		[FieldOffset(Offset = "0x30")]
		private int buffer;

		[Token(Token = "0x40000E4")]
		[FieldOffset(Offset = "0x34")]
		private bool launch;
	}
}
