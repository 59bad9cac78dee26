using System;
using UnityEngine;

namespace DalbeNix.LevelManager.Levels
{
    /// <summary>
    /// Serves as the base for level data and its operations.
    /// </summary>
    public abstract class LevelData : ScriptableObject
    {
        /// <summary>
        /// The level this data belongs to.
        /// </summary>
        public Level Level { get; protected set; }

        /// <summary>
        /// The unique identifier of the level.
        /// </summary>
        [SerializeField] protected string m_id;

        public string Id => m_id;

        /// <summary>
        /// Loads the level with optional progress and finish callbacks.
        /// </summary>
        /// <param name="_onProgressLoadCallback"> Callback to handle progress updates. </param>
        /// <param name="_onFinishLoadCallback"> Callback to handle when loading is finished. </param>
        public void LoadLevel(Action<float> _onProgressLoadCallback = null, Action _onFinishLoadCallback = null)
        {
            Load(_onProgressLoadCallback, _onFinishLoadCallback);
        }

        /// <summary>
        /// Unloads the level with an optional callback for when finished.
        /// </summary>
        /// <param name="_onFinishUnloadCallback"> Callback to handle when unloading is finished. </param>
        public void UnloadLevel(Action _onFinishUnloadCallback = null)
        {
            Unload(_onFinishUnloadCallback);
        }

        /// <summary>
        /// Loads the level with optional progress and finish callbacks.
        /// </summary>
        /// <param name="_onProgressLoadCallback"> Callback to handle progress updates. </param>
        /// <param name="_onFinishLoadCallback"> Callback to handle when loading is finished. </param>
        protected abstract void Load(Action<float> _onProgressLoadCallback = null, Action _onFinishLoadCallback = null);

        /// <summary>
        /// Unloads the level with an optional callback for when finished.
        /// </summary>
        /// <param name="_onFinishUnloadCallback"> Callback to handle when unloading is finished. </param>
        protected abstract void Unload(Action _onFinishUnloadCallback = null);
    }
}
