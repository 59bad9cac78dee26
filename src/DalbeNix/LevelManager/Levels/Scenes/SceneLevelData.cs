using System;
using System.Collections;
using DalbeNix.Core.DesignPatterns;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace DalbeNix.LevelManager.Levels.Scenes
{
    /// <summary>
    /// Manages and stores data related to a Level Scene within the game.
    /// </summary>
    [CreateAssetMenu(fileName = "NewSceneLevel", menuName = "LevelManager/Level/Create a scene level")]
    public class SceneLevelData : LevelData
    {
        /// <summary>
        /// Handles coroutine-related logic for the level scene system.
        /// </summary>
        [Singleton(false)]
        private class Coroutine : Core.DesignPatterns.Singleton<Coroutine>
        {
            /// <summary>
            /// Starts the specified coroutine.
            /// </summary>
            /// <param name="coroutine"> The IEnumerator coroutine to be started. </param>
            public static void Start(IEnumerator coroutine) => Instance.StartCoroutine(coroutine);

            private void Start() { DontDestroyOnLoad(gameObject); }
        }

        /// <summary>
        /// Reference to the scene associated with this level data for loading and unloading.
        /// </summary>
        [SerializeField]
        private SceneReference m_sceneReference = null;

        public SceneReference SceneReference => m_sceneReference;

        /// <summary>
        /// Reference to the asynchronous operation used for loading or unloading the scene.
        /// </summary>
        private AsyncOperation m_asyncOperation;

        protected virtual void Awake()
        {
        }

        /// <summary>
        /// Checks the loading progression of the scene and invokes the necessary callbacks.
        /// </summary>
        /// <param name="_onProgressLoadCallback"> Callback to handle progress updates as percentage (0-1). </param>
        /// <param name="_onFinishLoadCallback"> Callback to handle actions after the scene has loaded. </param>
        /// <returns> An IEnumerator to manage the coroutine. </returns>
        private IEnumerator CheckLoadProgression(Action<float> _onProgressLoadCallback, Action _onFinishLoadCallback)
        {
            while (m_asyncOperation.progress < 0.9f)
            {
                _onProgressLoadCallback?.Invoke(m_asyncOperation.progress);
                yield return null;
            }

            yield return null;
            m_asyncOperation.allowSceneActivation = true;
            while (!m_asyncOperation.isDone) yield return null;

            _onFinishLoadCallback?.Invoke();
        }

        /// <summary>
        /// Checks the unloading progression of the scene and invokes the necessary callbacks.
        /// </summary>
        /// <param name="_onFinishUnloadCallback"> Callback to execute once the scene unloading is complete. </param>
        /// <returns> An IEnumerator to manage the coroutine. </returns>
        private IEnumerator CheckUnloadProgression(Action _onFinishUnloadCallback)
        {
            while (!m_asyncOperation.isDone) yield return null;

            _onFinishUnloadCallback?.Invoke();
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode sceneMode)
        {
            var pathScene = scene.path;
            var sceneRootGOs = scene.GetRootGameObjects();

            var levelGO = new GameObject($"Level -> {pathScene}");
            levelGO.SetActive(false);
            SceneManager.MoveGameObjectToScene(levelGO, scene);
            Level = levelGO.AddComponent<SceneLevelLevel>();
            Level.name += $" -> {Level.GetType().Name}";
            Level.LevelData = this;
            Level.RootGameObjects = sceneRootGOs;
            OnLevelCreated(Level);

            m_sceneReference.OnSceneLoaded = null;
            SceneManager.SetActiveScene(levelGO.scene);
        }

        protected virtual void OnLevelCreated(Level level)
        {
        }

        /// <summary>
        /// Loads the level asynchronously with optional progress and completion callbacks.
        /// </summary>
        /// <param name="_onProgressLoadCallback"> An action to handle progress updates. </param>
        /// <param name="_onFinishLoadCallback"> An action to execute upon completion of loading. </param>
        protected override void Load(Action<float> _onProgressLoadCallback = null,
            Action _onFinishLoadCallback = null)
        {
            m_sceneReference.OnSceneLoaded = OnSceneLoaded;
            m_asyncOperation = m_sceneReference.LoadSceneAsync(LoadSceneMode.Additive);
            m_asyncOperation.allowSceneActivation = false;
            Coroutine.Start(CheckLoadProgression(_onProgressLoadCallback, _onFinishLoadCallback));
        }

        /// <summary>
        /// Unloads the level asynchronously with an optional finish callback.
        /// </summary>
        /// <param name="_onFinishUnloadCallback"> A callback to execute when unloading is finished. </param>
        protected override void Unload(Action _onFinishUnloadCallback = null)
        {
            m_asyncOperation = SceneManager.UnloadSceneAsync(Level.gameObject.scene);
            Level = null;

            Coroutine.Start(CheckUnloadProgression(_onFinishUnloadCallback));
        }
    }
}
