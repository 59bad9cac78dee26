/*
 * Shows an attack's icon, name and background colour as a display-only item. Unlike the fight
 * button, it keeps no reference to the attack and raises no events.
 */
using Il2CppDummyDll;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
	[Token(Token = "0x2000024")]
	public class AttackItem : MonoBehaviour
	{
		[Token(Token = "0x60000D4")]
		[Address(RVA = "0xF8B9B4", Offset = "0xF8B9B4", VA = "0xF8B9B4")]
		public void Initialize(Attack _attack)
		{
			// Nothing is reset here, so a second call just overwrites the three visuals.
			icon.sprite = _attack.icon;
			attackName.text = _attack.AttackName;
			colorBG.color = _attack.buttonColor;
		}

		[SerializeField]
		[Token(Token = "0x40000CD")]
		[FieldOffset(Offset = "0xC")]
		private Image icon;

		[SerializeField]
		[Token(Token = "0x40000CE")]
		[FieldOffset(Offset = "0x10")]
		private TextMeshProUGUI attackName;

		[SerializeField]
		[Token(Token = "0x40000CF")]
		[FieldOffset(Offset = "0x14")]
		private Image colorBG;
	}
}
