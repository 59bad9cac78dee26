/*
 * An editor-created asset describing one attack. It holds the button icon and colour, damage
 * factor, cooldowns, horizontal move distance and duration, jump power, an animator trigger name
 * and an extra effect.
 */
using UnityEngine;

namespace Game
{
	[CreateAssetMenu(fileName = "Attack", menuName = "ScriptableObjects/Attack/Attack", order = 1)]
	public class Attack : ScriptableObject
	{
		public enum AttackFx
		{
			NONE = 0,
			JUMP = 1,
			DODGE = 2,
			UPPERCUT = 3
		}

		public Sprite icon;

		public string AttackName;

		public Color buttonColor;

		public bool offensive;

		public bool multi;

		public float damageFactor;

		public float coolDown;

		public float moveCoolDown;

		public float hMoove;

		public float hMoveDuration;

		public float jumpPower;

		public string AnimatorTrigger;

		public AttackFx Fx;
	}
}
