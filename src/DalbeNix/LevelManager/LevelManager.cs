using System;
using System.Collections.Generic;
using DalbeNix.Core.DesignPatterns;
using DalbeNix.LevelManager.Levels;
using DalbeNix.LevelManager.Levels.LevelSequences;
using DalbeNix.MayoManager;
using UnityEngine;
using UnityEngine.Events;

namespace DalbeNix.LevelManager
{
    [Singleton]
    public class LevelManager : Singleton<LevelManager>
    {
        // =======================================================================
        #region Fields

        [SerializeField]
        private LevelSequence m_levelSequence = default;

        private List<LevelData> m_loadedLevels;

        private List<sLoadingLevelInfos> m_loadingLevelsInfo;

        /// <summary>
        /// Index of the player's level. Kept in memory only: the game saves its own progress.
        /// </summary>
        private int m_playerLevel;
        #endregion
        // =======================================================================
        #region Properties

        public LevelData ActiveLevelData
        {
            get;
            set;
        }

        public LevelSequence LevelSequence
        {
            get { return m_levelSequence; }
            private set { m_levelSequence = value; }
        }

        /// <summary>
        /// The sequences levels are played from, asked for by type: the manager's sequence.
        /// </summary>
        public LevelSequence SequencesTable => m_levelSequence;

        /// <summary>
        /// The player's level: its index in the sequence and its position.
        /// </summary>
        public sPlayerLevel CurrentPlayerLevel
        {
            get { return new sPlayerLevel { Level = m_playerLevel }; }
            set { m_playerLevel = value.Level; }
        }

        /// <summary>
        /// Raised when LoadCurrentLevel has loaded the player's level.
        /// </summary>
        public UnityEvent OnLevelLoaded { get; } = new UnityEvent();

        #endregion
        // =======================================================================
        #region Getters


        public List<LevelData> GetAllLoadedLevelData()
        {
            return m_loadedLevels;
        }

        public LevelSequence GetLevelSequence()
        {
            return m_levelSequence;
        }

        #endregion
        // =======================================================================
        #region Loading

        /// <summary>
        /// Loads the level of the sequence at the index, after the levels already waiting to load.
        /// </summary>
        /// <param name="_index"> Index of the level in the sequence. </param>
        /// <param name="_onStartLoad"> Called when its loading starts. </param>
        /// <param name="_onProgressLoad"> Called with the loading progress (0-1). </param>
        /// <param name="_onFinishLoad"> Called once it is loaded. </param>
        public void LoadLevel(int _index, Action _onStartLoad = null, Action<float> _onProgressLoad = null, Action _onFinishLoad = null)
        {
            m_loadingLevelsInfo.Add(new sLoadingLevelInfos(_index, _onStartLoad, _onProgressLoad, _onFinishLoad));
            if (m_loadingLevelsInfo.Count == 1)
                LoadNextLevel();
        }

        /// <summary>
        /// Loads the first level waiting, which becomes the active level data, then the next one.
        /// </summary>
        private void LoadNextLevel()
        {
            var infos = m_loadingLevelsInfo[0];
            var levelData = m_levelSequence.GetLevel(infos._index);
            infos._onStartLoad?.Invoke();
            levelData.LoadLevel(infos._onProgressLoad, () =>
            {
                m_loadedLevels.Add(levelData);
                ActiveLevelData = levelData;
                infos._onFinishLoad?.Invoke();
                m_loadingLevelsInfo.RemoveAt(0);
                if (m_loadingLevelsInfo.Count > 0)
                    LoadNextLevel();
            });
        }

        /// <summary>
        /// Unloads the loaded levels that still exist, then calls back.
        /// </summary>
        private void UnloadLevels(Action _onFinishUnload)
        {
            var levels = m_loadedLevels.FindAll(levelData => levelData.Level != null);
            m_loadedLevels.Clear();
            int remaining = levels.Count;
            if (remaining == 0)
                _onFinishUnload();

            foreach (var levelData in levels)
            {
                levelData.UnloadLevel(() =>
                {
                    if (--remaining == 0)
                        _onFinishUnload();
                });
            }
        }

        /// <summary>
        /// Unloads the loaded levels, then loads the player's level and raises OnLevelLoaded.
        /// </summary>
        /// <param name="_onFinishLoad"> Called after OnLevelLoaded. </param>
        public void LoadCurrentLevel(Action _onFinishLoad = null)
        {
            UnloadLevels(() => LoadLevel(m_playerLevel, null, null, () =>
            {
                ActiveLevelData.Level.OnLoaded();
                OnLevelLoaded.Invoke();
                _onFinishLoad?.Invoke();
            }));
        }

        /// <summary>
        /// Starts the loaded level: activates it and starts the analytics level of the player's
        /// level, with its world when the sequence is by world.
        /// </summary>
        /// <returns> The analytics level the game reports the level to. </returns>
        public ILevel StartLevel()
        {
            ActiveLevelData.Level.SetActive(true);
            var level = Analytics.GetLevel(m_playerLevel, ActiveLevelData.Id);
            if (m_levelSequence is LevelSequenceByWorld sequenceByWorld)
                level.SetWorld(sequenceByWorld.GetWorldIndex(m_playerLevel));

            level.ProgressionStart();
            return level;
        }

        /// <summary>
        /// Makes the index the player's level, loads it and starts it.
        /// </summary>
        /// <param name="_index"> Index of the level in the sequence. </param>
        public void StartLevel(int _index)
        {
            m_playerLevel = _index;
            LoadCurrentLevel(() => StartLevel());
        }

        /// <summary>
        /// Marks the player's level done: the player moves to the next one.
        /// </summary>
        public void CurrentLevelDone()
        {
            m_playerLevel++;
        }

        #endregion
        // =======================================================================
        #region Unity's Methods

        protected override void Awake()
        {
            base.Awake();
            m_loadedLevels = new List<LevelData>();
            m_loadingLevelsInfo = new List<sLoadingLevelInfos>();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        #endregion
        // =======================================================================
        #region Struct

        public struct sPlayerLevel
        {
            /// <summary>
            /// Index of the level in the sequence.
            /// </summary>
            public int Level;

            /// <summary>
            /// Place of the level in the sequence, counted from 1.
            /// </summary>
            public int Position => Level + 1;
        }

        public struct sLoadingLevelInfos
        {
            public int _index;
            public Action _onStartLoad;
            public Action<float> _onProgressLoad;
            public Action _onFinishLoad;

            public sLoadingLevelInfos(int index, Action onStartLoad, Action<float> onProgressLoad, Action onFinishLoad)
            {
                _index = index;
                _onStartLoad = onStartLoad;
                _onProgressLoad = onProgressLoad;
                _onFinishLoad = onFinishLoad;
            }
        }

        #endregion
        // =======================================================================
    }
}
