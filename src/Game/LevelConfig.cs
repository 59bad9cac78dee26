/*
 * An editor-created asset configuring one level. It holds the player and opponent attack lists,
 * tutorial flags, opponent damage, health, cooldown range and names, a boss flag, and a linked
 * Level.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
	[CreateAssetMenu(fileName = "LevelConfig", menuName = "ScriptableObjects/LevelConfig", order = 1)]
	public class LevelConfig : ScriptableObject
	{
		public List<Attack> playerAttacks;

		public bool tuto;

		public int tutoButtonIndex;

		public bool newStyle;

		public string styleName;

		public List<Attack> opponentAttacks;

		public float opponentBaseDamage;

		public float opponentHealth;

		public float opponentMinCD;

		public float opponentMaxCD;

		public string opponentName;

		public List<string> AltOpponentNames;

		public bool boss;

		public DalbeNix.LevelManager.Levels.Level level;

		/// <summary>
		/// Forwards to the linked Level, so it throws NullReferenceException when level is
		/// unassigned.
		/// </summary>
		public void OnLoaded()
		{
			level.OnLoaded();
		}
	}
}
