using System;
using System.Collections.Generic;
using UnityEngine;

namespace DalbeNix.LevelManager.Levels.LevelSequences
{
    [CreateAssetMenu(fileName = "Level_SequenceByWorld", menuName = "DalbeNix/Level System/Create new Level SequenceByWorld")]
    public class LevelSequenceByWorld : LevelSequence
    {
        #region Serialized Fields
        
        [SerializeField]
        private LevelData m_defaultlevel;
        [SerializeField]
        private List<World> m_worlds;
        /// <summary>
        /// Steps back this many levels per loop once an index runs past the last level. It must be
        /// above zero, or GetLoopIndex never returns.
        /// </summary>
        [SerializeField]
        private int m_resetIndex = 10; 
        
        #endregion

        /// <summary>
        /// Get World
        /// </summary>
        /// <param name="_index"> Index of the level</param>
        /// <returns></returns>
        public World GetWorld(int _index)
        {
            // Walks the worlds in list order. With worlds of 5 and 3 levels, index 6 lands in the
            // second world (6 - 5 = 1). An index past the total returns null.
            int index = _index;
            foreach (World world in m_worlds)
            {
                if (index < world.LevelCount)
                    return world;
                index -= world.LevelCount;
            }
            
            return null;
        }

        /// <summary>
        /// Get World Index
        /// </summary>
        /// <param name="_index"> Index of the level</param>
        /// <returns></returns>
        public int GetWorldIndex(int _index)
        {
            // Same walk as GetWorld, but an index past the total gives 0, the same as the first
            // world.
            int index = _index;
            int worldIndex = 0;
            foreach (World world in m_worlds)
            {
                if (index < world.LevelCount)
                    return worldIndex;
                index -= world.LevelCount;
                worldIndex++;
            }
            
            return 0;
        }
        
        /// <summary>
        /// Get Loop Index
        /// </summary>
        /// <param name="_index">Index of the level</param>
        /// <returns>Loop Index</returns>
        public int GetLoopIndex(int _index)
        {
            // With 30 levels in total and a reset of 10, index 45 steps to 35 and then to 25,
            // giving loop 2.
            int loopIndex = 0;
            int totalCount = 0;

            foreach (var world in m_worlds)
                totalCount += world.LevelCount;

            while (_index >= totalCount)
            {
                _index -= m_resetIndex;
                loopIndex++;
            }
            return loopIndex;
        }


        /// <returns>Number of level among each worlds</returns>
        public int GetLevelCount()
        {
            int count = 0;

            foreach (World world in m_worlds)
            {
                count += world.LevelCount;
            }

            return count;
        }


        /// <summary>
        /// Get Every Level data in each world
        /// </summary>
        /// <returns>Level datas from all the worlds</returns>
        public override List<Scenes.SceneLevelData> GetSceneLevelsData()
        {

            List<Scenes.SceneLevelData> list = new List<Scenes.SceneLevelData>();

            foreach (World world in m_worlds)
            {
                for (int i = 0; i < world.LevelCount; i++)
                {
                    // Every level must be a SceneLevelData, or this cast throws.
                    list.Add((Scenes.SceneLevelData)world.GetLevel(i));
                }
            }

            return list;
        }

        public override LevelData GetLevel(int _index)
        {

            // Indices at or past the total return the default level.
            if (_index >= GetLevelCount())
            {
                return m_defaultlevel;
            }

            int updatedIndex;

            if (_index < 0)
                updatedIndex = _index;
            else
            {
                int loopIndex = GetLoopIndex(_index);
                updatedIndex = (_index - (loopIndex * m_resetIndex));
            }

            foreach (World world in m_worlds)
            {
                // StartIndex values are filled by SetStartIndex in Awake. Before that, every world
                // reports 0.
                if (updatedIndex >= world.StartIndex && updatedIndex < world.StartIndex + world.LevelCount)
                    return world.GetLevel(world.LocalIndex(updatedIndex));//Use local level Index from each worlds
            }

            return null;

        }





        protected void Awake()
        {
            SetStartIndex();
        }

        [Serializable]
        public class World
        {

            [SerializeField]
            private List<LevelData> m_levels;

            public string worldName;
            public Sprite worldIcon;
            public Sprite bossIcon;
            public Material skybox;
            public int LevelCount => m_levels.Count;

            public int StartIndex => m_startIndex;
            /// <summary>
            /// Not serialized, so it resets to 0 on each load until Awake sets it.
            /// </summary>
            private int m_startIndex;

            /// <summary>
            /// Converts a global level index into an index local to this world
            /// </summary>
            /// <param name="_index">Global index of the level</param>
            /// <returns>Index of the level inside this world</returns>
            public int LocalIndex(int _index)
            {
                // A world starting at 5 maps global index 7 to local index 2.
                return _index - m_startIndex;
            }

            public LevelData GetLevel(int _index)
            {

                // An index past the end gives null. A negative index is not caught here and throws
                // from the list.
                if (_index >= m_levels.Count)
                {
                    return null;
                }

                LevelData level = m_levels[_index];
                return level;
            }

            public void SetStartIndex(int _index)
            {
                m_startIndex = _index;
            }

        }
        
    }
}
