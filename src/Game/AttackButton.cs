/*
 * Fills one fight button from an attack's icon, name and colour, and turns taps into its OnDown
 * event while it is interactable. Initialize empties the cooldown slider and makes the button
 * interactable again, so a button starts fresh each time it is set up. Whoever listens on OnDown
 * also drives slider and interactable during a cooldown.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using Il2CppDummyDll;

namespace Game
{
	[Token(Token = "0x2000023")]
	public class AttackButton : MonoBehaviour
	{
		[Token(Token = "0x60000D1")]
		[Address(RVA = "0xF8B854", Offset = "0xF8B854", VA = "0xF8B854")]
		public void Initialize(Attack _attack, bool tuto = false)
		{
			// The tutorial marker is shown only when tuto is true.
			attack = _attack;
			icon.sprite = _attack.icon;
			attackName.text = _attack.AttackName;
			colorBG.color = _attack.buttonColor;
			tutoUi.SetActive(tuto);
			slider.value = 0f;
			interactable = true;
		}

		[Token(Token = "0x60000D2")]
		[Address(RVA = "0xF8B97C", Offset = "0xF8B97C", VA = "0xF8B97C")]
		public void OnTap()
		{
			// FightInput clears interactable for the length of a cooldown, so a tap made then is
			// dropped here.
			if (interactable)
				OnDown.Invoke();
		}

		[SerializeField]
		[Token(Token = "0x40000C4")]
		[FieldOffset(Offset = "0xC")]
		private Image icon;

		[SerializeField]
		[Token(Token = "0x40000C5")]
		[FieldOffset(Offset = "0x10")]
		private TextMeshProUGUI attackName;

		[SerializeField]
		[Token(Token = "0x40000C6")]
		[FieldOffset(Offset = "0x14")]
		private Image colorBG;

		[Token(Token = "0x40000C7")]
		[FieldOffset(Offset = "0x18")]
		public Button button;

		[Token(Token = "0x40000C8")]
		[FieldOffset(Offset = "0x1C")]
		public Slider slider;

		[Token(Token = "0x40000C9")]
		[FieldOffset(Offset = "0x20")]
		public GameObject tutoUi;

		[Token(Token = "0x40000CA")]
		[FieldOffset(Offset = "0x24")]
		public Attack attack;

		[Token(Token = "0x40000CB")]
		[FieldOffset(Offset = "0x28")]
		public UnityEvent OnDown;

		[Token(Token = "0x40000CC")]
		[FieldOffset(Offset = "0x2C")]
		public bool interactable;
	}
}
