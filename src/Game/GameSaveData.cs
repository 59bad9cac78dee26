/*
 * A serializable save record, typed over itself through SaveData, that holds a level number.
 */
using System;
using DalbeNix.Core.Save;

namespace Game
{
	[Serializable]
	public class GameSaveData : SaveData<GameSaveData>
	{
		public int level;
	}
}
