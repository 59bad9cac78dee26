using System;
using System.Collections.Generic;
using DalbeNix.Core.DesignPatterns;
using DalbeNix.LevelManager.Levels;
using DalbeNix.LevelManager.Levels.LevelSequences;
using UnityEngine;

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
        #region Unity's Methods

        protected override void Awake()
        {
            base.Awake();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        #endregion
        // =======================================================================
        #region Struct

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
