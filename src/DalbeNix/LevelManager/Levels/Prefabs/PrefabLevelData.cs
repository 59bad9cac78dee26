using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DalbeNix.LevelManager.Levels.Prefabs
{
    /// <summary>
    /// Stores data for a prefab level, managing its loading and unloading processes.
    /// </summary>
    [CreateAssetMenu(fileName = "NewPrefabLevel", menuName = "LevelManager/Level/Create a prefab level")]
    public class PrefabLevelData : LevelData
    {
        /// <summary>
        /// Represents a reference to the prefab level associated with this level data.
        /// </summary>
        [SerializeField]
        protected PrefabLevel m_levelRef = null;

        [NonSerialized]
        public Game.LevelConfig Config;

        /// <summary>
        /// Loads the level by instantiating the referenced level prefab and initializing related components.
        /// </summary>
        /// <param name="_onProgressLoadCallback">
        /// Optional callback to handle progress updates during loading.
        /// </param>
        /// <param name="_onFinishLoadCallback">
        /// Optional callback to handle completion of the loading process.
        /// </param>
        protected override void Load(Action<float> _onProgressLoadCallback = null, Action _onFinishLoadCallback = null)
        {
            var gameObject = Object.Instantiate(m_levelRef.gameObject);
            gameObject.name = $"{m_levelRef.gameObject.name} [Level]";
            Level = gameObject.GetComponent<Level>();
            Level.LevelData = this;
            Level.RootGameObjects = new GameObject[] {gameObject};
            _onProgressLoadCallback?.Invoke(1f);
            _onFinishLoadCallback?.Invoke();
        }

        /// <summary>
        /// Unloads the level and executes the provided callback once completed.
        /// </summary>
        /// <param name="_onFinishUnloadCallback"> Callback to be invoked after the unloading process is completed. </param>
        protected override void Unload(Action _onFinishUnloadCallback = null)
        {
            Object.Destroy(Level.gameObject);
            _onFinishUnloadCallback?.Invoke();
        }
    }
}
