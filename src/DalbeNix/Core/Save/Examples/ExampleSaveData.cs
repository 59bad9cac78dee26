/*
 * Example save payload holding a score, a player name and a list of levels. CreateDefault fills a
 * freshly built instance with three unfinished levels, ChangeData overwrites them with sample
 * values and ToText renders the current state as text.
 */
using System;
using System.Collections.Generic;

namespace DalbeNix.Core.Save.Examples
{
    [Serializable]
    public class ExampleSaveData : SaveData<ExampleSaveData>
    {
        public int score;
        public string playerName;
        public List<Level> levels;

        /// <summary>
        /// Sets the fields on this instance and returns it, so a newly constructed object becomes
        /// its own defaults in one call.
        /// </summary>
        public override ExampleSaveData CreateDefault()
        {
            score = 0;
            playerName = ExampleSaveManager.placeholderPlayerName;
            levels = new List<Level>();
            Level newLevel;

            for (int i = 0; i < 3; i++)
            {
                newLevel = new Level();
                newLevel.isDone = false;
                newLevel.duration = 0;
                levels.Add(newLevel);
            }

            return this;
        }

        public void ChangeData()
        {
            // Next excludes its upper bound, so the score lands in -100 to 99.
            score = new Random().Next(-100, 100);
            playerName = ExampleSaveManager.examplePlayerName;
            // This needs at least three levels, which CreateDefault provides; a shorter list
            // throws.
            levels[0].isDone = true;
            levels[0].duration = 10;
            levels[1].isDone = true;
            levels[1].duration = 99999;
            levels[2].isDone = true;
            levels[2].duration = 1;
        }

        public string ToText()
        {
            string text = "\nCurrent Player Name : " + playerName + "; \nCurrent Score : " + score + ";";
            for (int i = 0; i < levels.Count; i++)
            {
                text += "\nLevel " + i + ":\nis Done = " + levels[i].isDone + "\nDuration : " + levels[i].duration;
            }

            return text;
        }

        [Serializable]
        public class Level
        {
            public bool isDone;
            public float duration;
        }
    }
}
