using System;
using System.Collections.Generic;
using DalbeNix.LevelManager.Levels.Prefabs;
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
        /// The worlds, in order.
        /// </summary>
        public World[] worlds => m_worlds.ToArray();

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
                    if (world.GetLevel(i) is Scenes.SceneLevelData sceneLevelData)
                        list.Add(sceneLevelData);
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





        /// <summary>
        /// Counts the levels of the world that match the predicate.
        /// </summary>
        /// <param name="_world"> The world whose levels are counted. </param>
        /// <param name="_predicate"> The condition a level must meet. </param>
        public int amountOfPlayableLevelsWith(World _world, Func<WorldLevel, bool> _predicate)
        {
            int amount = 0;
            for (int i = 0; i < _world.LevelCount; i++)
            {
                if (_predicate(new WorldLevel(_world, i)))
                    amount++;
            }

            return amount;
        }

        /// <summary>
        /// Gives each world its start index: the number of levels in the worlds before it.
        /// </summary>
        private void SetStartIndex()
        {
            int startIndex = 0;
            foreach (World world in m_worlds)
            {
                world.SetStartIndex(startIndex);
                startIndex += world.LevelCount;
            }
        }

        protected void Awake()
        {
            SetStartIndex();
        }

        /// <summary>
        /// A level of a world, as a level bar shows it.
        /// </summary>
        public class WorldLevel
        {
            private readonly World m_world;
            private readonly int m_index;

            public WorldLevel(World _world, int _index)
            {
                m_world = _world;
                m_index = _index;
            }

            /// <summary>
            /// The config of the level when it brings a new style, else null.
            /// </summary>
            public Game.LevelConfig style => m_world.GetLevel(m_index) is PrefabLevelData data && data.Config != null && data.Config.newStyle ? data.Config : null;

            /// <summary>
            /// The place after this level: the next level of the world, empty after the last.
            /// </summary>
            public WorldLevel placeHolderAfter => new WorldLevel(m_world, m_index + 1);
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
            /// The player's position when the world was loaded: the level its bar shows as active.
            /// </summary>
            private int m_loadedPosition;

            /// <summary>
            /// Position (index + 1) of the world's first level in the sequence.
            /// </summary>
            public int firstPositionLevel => m_startIndex + 1;

            /// <summary>
            /// Takes the player's current position as the level the world shows as active.
            /// </summary>
            public void OnLoad()
            {
                m_loadedPosition = LevelManager.Instance.CurrentPlayerLevel.Position;
            }

            /// <summary>
            /// Number of levels after the one _relativeLevel places before the player's position, up
            /// to the level the world was loaded at: 1 for 1 right after OnLoad, and for 2 once that
            /// level is done.
            /// </summary>
            /// <param name="_relativeLevel"> How many places before the player's position to count from. </param>
            public int DistanceToWorld(int _relativeLevel)
            {
                return m_loadedPosition - LevelManager.Instance.CurrentPlayerLevel.Position + _relativeLevel;
            }

            /// <summary>
            /// Number of levels of the world after the level loaded.
            /// </summary>
            public int DistanteToLastPlayableLevel()
            {
                return LevelCount - 1 - m_levels.IndexOf(LevelManager.Instance.ActiveLevelData);
            }

            /// <summary>
            /// The level at a position counted from the end of the world: 1 is the last level.
            /// </summary>
            public WorldLevel PlayableLevelAtRelativePositionReversed(int _position)
            {
                return new WorldLevel(this, LevelCount - _position);
            }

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

                return m_levels[_index];
            }

            public void SetStartIndex(int _index)
            {
                m_startIndex = _index;
            }

        }
        
    }
}
