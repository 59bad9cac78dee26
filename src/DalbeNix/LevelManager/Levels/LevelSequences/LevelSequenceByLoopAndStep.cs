using System;
using System.Collections.Generic;
using System.Linq;
using DalbeNix.LevelManager.Levels.Scenes;
using UnityEngine;

namespace DalbeNix.LevelManager.Levels.LevelSequences
{
    /// <summary>
    /// Represents a sequence of levels organized in loops, with steps and seeded shuffling, 
    /// suitable for structured game progression with incremental difficulty or variations.
    /// </summary>
    [CreateAssetMenu(fileName = "NewLevelSequence", menuName = "LevelManager/LevelSequence/Sequence loop and step")]
    public class LevelSequenceByLoopAndStep : LevelSequence
    {
        /// <summary>
        /// Represents a single step within the sequence, containing a set of available levels for shuffling.
        /// </summary>
        [Serializable]
        public class Step
        {
            /// <summary>
            /// List of level data objects available in this step for loading.
            /// </summary>
            [SerializeField]
            private List<LevelData> m_levels;

            /// <summary>
            /// Number of levels available in this step.
            /// </summary>
            public int LevelCount => m_levels.Count;

            /// <summary>
            /// Retrieves a level from this step based on the provided index and seed.
            /// </summary>
            /// <param name="_index"> Index within the step. </param>
            /// <param name="_seed"> Seed for the shuffling. </param>
            /// <returns> The level data at the specified index in this step. </returns>
            public LevelData GetLevel(int _index, int _seed)
            {
                var levels = ShuffleOrdered(m_levels.ToList(), _seed);
                return levels[_index % levels.Count];
            }

            public LevelData GetLevel(int index) => m_levels[index];
        }

        /// <summary>
        /// Represents a loop containing multiple steps, where each loop cycles through its steps.
        /// </summary>
        [Serializable]
        public class Loop
        {
            /// <summary>
            /// The minimum level index required to start this loop.
            /// </summary>
            [SerializeField]
            private int m_levelMin = 0;

            /// <summary>
            /// Gets the minimum level index for this loop.
            /// </summary>
            public int LevelMin => m_levelMin;

            /// <summary>
            /// List of steps within this loop, each with its own level data.
            /// </summary>
            [SerializeField]
            private List<Step> m_steps = new List<Step>();

            /// <summary>
            /// Gets the total number of steps in this loop.
            /// </summary>
            public int NumberOfStep => m_steps.Count;

            /// <summary>
            /// Retrieves the level from this loop based on the level index and seed.
            /// </summary>
            /// <param name="_index"> The level index within the loop. </param>
            /// <param name="_seed"> The random seed for shuffling. </param>
            /// <returns> The level data at the specified index within this loop. </returns>
            public LevelData GetLevel(int _index, int _seed)
            {
                if (m_steps.Count == 0)
                    Debug.LogError("The Loop must have at least 1 step.");

                int stepIndex = _index % m_steps.Count;
                return m_steps[stepIndex].GetLevel(_index / m_steps.Count, _seed);
            }

            public Step GetStep(int index)
            {
                return m_steps[index];
            }
        }

        /// <summary>
        /// Default level to be used as a hub or fallback in the sequence.
        /// </summary>
        [SerializeField]
        private LevelData m_defaultlevel;

        /// <summary>
        /// Seed used for shuffling levels to ensure predictable randomization.
        /// </summary>
        [SerializeField]
        private int m_seed = 0;

        /// <summary>
        /// List of loops contained within the level sequence, each providing a cycle of levels and difficulty settings.
        /// </summary>
        [SerializeField]
        private List<Loop> m_loops;

        /// <summary>
        /// Cache of previously retrieved levels.
        /// </summary>
        private Dictionary<int, LevelData> m_cachedLevels;

        /// <summary>
        /// Most recently accessed level.
        /// </summary>
        private LevelData m_cachedLevel;

        /// <summary>
        /// Shuffles a list of items in a deterministic order based on the provided seed.
        /// </summary>
        /// <param name="_list"> List of items to shuffle. </param>
        /// <param name="_seed"> Seed for deterministic shuffling. </param>
        /// <typeparam name="T"> Type of items in the list. </typeparam>
        /// <returns> Shuffled list of items. </returns>
        private static List<T> ShuffleOrdered<T>(List<T> _list, int _seed)
        {
            _list = _list.OrderBy(o => o?.ToString()).ToList();
            int i = _list.Count;
            while (i-- > 0)
            {
                int flipped = (int) (Mathf.Repeat(_seed * 184 + _seed * _seed * 16, _list.Count - i) + i);

                var tmp = _list[flipped];
                _list[flipped] = _list[i];
                _list[i] = tmp;
                _seed /= 2;
            }

            return _list;
        }

        /// <summary>
        /// Retrieves the scene level data of the default level and of the first step of each loop.
        /// </summary>
        /// <returns> A list containing the scene level data found. </returns>
        public override List<SceneLevelData> GetSceneLevelsData()
        {
            var levelDatas = new List<SceneLevelData>();
            if (m_defaultlevel is SceneLevelData sceneDefaultLevelData)
                levelDatas.Add(sceneDefaultLevelData);


            foreach (var step in m_loops.Select(loop => loop.GetStep(0)))
            {
                for (int i = 0; i < step.LevelCount; i++)
                {
                    var levelData = step.GetLevel(i);
                    if (!(levelData is SceneLevelData sceneLevelData)) continue;
                    levelDatas.Add(sceneLevelData);
                }
            }

            return levelDatas;
        }

        /// <summary>
        /// Retrieves the level at the specified sequence index, handling loop and step configurations.
        /// </summary>
        /// <param name="_index"> The index in the overall sequence. </param>
        /// <returns> Level data for the specified sequence index. </returns>
        public override LevelData GetLevel(int _index)
        {
            if (m_seed == 0)
                Debug.LogError("You need to set the random seed for the LevelSequence.");

            if (m_loops == null || m_loops.Count == 0)
                Debug.LogError("The LevelSequence must have at least 1 Loop.");

            if (_index == 0)
                return m_defaultlevel;

            int loopIndex = 0;

            for (int i = 1; i < m_loops.Count; i++)
            {
                if (_index < m_loops[i].LevelMin)
                    break;

                loopIndex = i;
            }

            if (m_loops[loopIndex].NumberOfStep == 0)
                Debug.LogError("The loop must have at least 1 Step");

            int newIndex = _index - m_loops[loopIndex].LevelMin;
            return m_loops[loopIndex].GetLevel(newIndex, m_seed);
        }

        protected void Awake()
        {
        }
    }
}
