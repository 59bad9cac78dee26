/*
 * Example driver that moves through levels. While enabled, it listens for the finish events of
 * both example level types, and either event starts the next index through the LevelManager.
 * NextLevel takes the same step when called directly.
 */
using DalbeNix.Core.DesignPatterns;
using UnityEngine;

namespace DalbeNix.LevelManager.Example
{
    
    public class GameManager : MonoBehaviour
    {
        [SerializeField]
        private LevelManager m_levelManager;
        /// <summary>
        /// This only ever increments, so the first advance starts level 1.
        /// </summary>
        private int m_levelIndex = 0;

        private void OnEnable()
        {
            EventBus.Get<PrefabLevelExample.OnFinish>().AddListener(OnLevelFinished);
            EventBus.Get<SceneLevelExample.OnFinish>().AddListener(OnLevelFinished);
        }

        private void OnDisable()
        {
            EventBus.Get<PrefabLevelExample.OnFinish>().RemoveListener(OnLevelFinished);
            EventBus.Get<SceneLevelExample.OnFinish>().RemoveListener(OnLevelFinished);
        }

        public void NextLevel()
        {
            m_levelIndex++;
            m_levelManager.StartLevel(m_levelIndex);
        }

        /// <summary>
        /// Is called when the level is finished.
        /// It's triggered by events sent by the level.
        /// </summary>
        private void OnLevelFinished()
        {
            m_levelIndex++;
            m_levelManager.StartLevel(m_levelIndex);
        }
    }
}
