using System.Collections.Generic;
using DalbeNix.LevelManager.Levels.Scenes;
using UnityEngine;

namespace DalbeNix.LevelManager.Levels.LevelSequences
{
    /// <summary>
    /// Represents a sequence of levels organized in loops with a hub, displayed in sequential order.
    /// </summary>
    [CreateAssetMenu(fileName = "NewLevelSequence", menuName = "LevelManager/LevelSequence/Sequence loop and hub")]
    public class LevelSequenceByLoopAndHub : LevelSequence
    {
        /// <summary>
        /// Represents the hub level in the sequence, typically a central or transitional scene that 
        /// facilitates navigation between other levels.
        /// </summary>
        [SerializeField]
        private LevelData m_hubData = null;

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
        /// Total number of levels, including the hub.
        /// </summary>
        public int NbLevels => m_levelsData.Length + 1;

        /// <summary>
        /// Maximum index in the level array calculated based on the number of levels.
        /// </summary>
        protected int MaxIndex => m_levelsData.Length - 1;

        /// <summary>
        /// Retrieves the level at the specified index, considering special conditions like resets and hub levels.
        /// </summary>
        /// <param name="_index"> The index of the level to retrieve. </param>
        /// <returns> Data for the level at the given index. </returns>
        public override LevelData GetLevel(int _index)
        {
            if (m_hubData == null)
            {
                throw new System.Exception($"The LevelSequence '{name}' must have a HubLevelData.");
            }

            if (m_levelsData == null || m_levelsData.Length == 0)
            {
                throw new System.Exception($"The LevelSequence '{name}' must have at least 1 level.");
            }

            if (_index == 0)
            {
                return m_hubData;
            }

            var levelIndex = _index - 1;
            if (levelIndex <= MaxIndex)
            {
                return m_levelsData[levelIndex];
            }

            var reset = m_resetIndex > MaxIndex ? MaxIndex : m_resetIndex;
            var mod = (levelIndex - reset) % (MaxIndex - reset + 1) + reset;
            return m_levelsData[mod];
        }

        /// <summary>
        /// Retrieves all scene-based level data within the sequence.
        /// </summary>
        /// <returns> A list containing all scene level data in the sequence. </returns>
        public override List<SceneLevelData> GetSceneLevelsData()
        {
            var levelDatas = new List<SceneLevelData>();
            if (m_hubData == null)
            {
                throw new System.Exception($"The LevelSequence '{name}' must have a HubLevelData.");
            }

            if (m_levelsData.Length == 0)
                throw new System.Exception("LevelData array is empty.");

            if (m_hubData is SceneLevelData sceneHubData)
                levelDatas.Add(sceneHubData);

            foreach (var levelData in m_levelsData)
            {
                if (!(levelData is SceneLevelData sceneLevelData)) continue;
                levelDatas.Add(sceneLevelData);
            }

            return levelDatas;
        }
    }
}
