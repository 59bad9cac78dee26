using System.Collections.Generic;
using DalbeNix.LevelManager.Levels.Scenes;
using UnityEngine;

namespace DalbeNix.LevelManager.Levels.LevelSequences
{
    /// <summary>
    /// Represents a sequence of levels organized through loops, primarily used for structuring level loading patterns.
    /// </summary>
    [CreateAssetMenu(fileName = "NewLevelSequence", menuName = "LevelManager/LevelSequence/Sequence only loop")]
    public class LevelSequenceByLoop : LevelSequence
    {
        /// <summary>
        /// Array of level data objects representing the levels in this sequence.
        /// </summary>
        [SerializeField]
        private LevelData[] m_levelsData = null;

        /// <summary>
        /// Index used to reset the sequence to its initial state when reaching the last level.
        /// </summary>
        [SerializeField]
        private int m_resetIndex = 0;

        /// <summary>
        /// Number of levels in the sequence.
        /// </summary>
        public int NbLevels => m_levelsData.Length;

        /// <summary>
        /// Maximum index calculated based on the number of levels.
        /// </summary>
        protected int MaxIndex => NbLevels - 1;

        /// <summary>
        /// Retrieves the level at the specified index, considering special conditions like resets.
        /// </summary>
        /// <param name="_index"> The index of the level to retrieve. </param>
        /// <returns> Data for the level at the given index. </returns>
        public override LevelData GetLevel(int _index)
        {
            if (m_levelsData == null || m_levelsData.Length == 0)
                Debug.LogError($"The LevelSequence '{name}' must have at least 1 level.");

            if (_index >= NbLevels)
                Debug.LogError($"The LevelSequence '{name}' does not have any more levels.");

            if (_index <= MaxIndex)
                return m_levelsData[_index];

            var reset = m_resetIndex > MaxIndex ? MaxIndex : m_resetIndex;
            var mod = (_index - reset) % (MaxIndex - reset + 1) + reset;
            return m_levelsData[mod];
        }

        /// <summary>
        /// Retrieves all scene-based level data within the sequence.
        /// </summary>
        /// <returns> A list of all scene level data in the sequence. </returns>
        public override List<SceneLevelData> GetSceneLevelsData()
        {
            var levelDatas = new List<SceneLevelData>();
            if (m_levelsData.Length == 0)
                Debug.LogError("LevelData array is empty.");

            foreach (var levelData in m_levelsData)
            {
                if (!(levelData is SceneLevelData sceneLevelData)) continue;
                levelDatas.Add(sceneLevelData);
            }

            return levelDatas;
        }
    }
}
