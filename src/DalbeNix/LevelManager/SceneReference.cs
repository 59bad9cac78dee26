/*
 * Keeps a scene's build index, name and path together as one serialized value and starts loads,
 * unloads or lookups of that scene through Unity's SceneManager by whichever of the three the
 * caller picks. Most methods are one-line wrappers that read the stored fields, and nothing here
 * writes those fields except the ScenePath setter. LoadSceneAsync is the one stateful path: it
 * hooks SceneLoaded onto SceneManager.sceneLoaded before loading by path, and SceneLoaded unhooks
 * itself and raises OnSceneLoaded once a scene with the same path arrives.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace DalbeNix.LevelManager
{
    /// <summary>
    /// 
    /// Helper used to keep in a serializable  unit :
    /// 
    /// - A scene's name and its path. 
    /// - A scene's build index.
    /// 
    /// Also helps to loads by those means.
    /// 
    /// </summary>

    [Serializable]
    public class SceneReference : ISerializationCallbackReceiver
    {
        // =======================================================================
        #region Editor Fields

        [SerializeField]
        private int sceneBuildIndex;

        [SerializeField]
        private string sceneName;

        [SerializeField]
        private string scenePath;

        #endregion
        // =======================================================================
        #region Properties

        public bool IsRegisteredInBuildSettings
        {
            // Index 0 counts as registered, so only a negative stored index makes this false.
            get { return (sceneBuildIndex >= 0);  }
        }

        public int SceneBuildIndex
        {
            get { return sceneBuildIndex; }
        }

        public string SceneName
        {
            get { return sceneName;  } 
        }

        public string ScenePath
        {
            get { return scenePath; }
            // Setting the path changes only the path; the name and build index keep their stored
            // values, while LoadSceneAsync and SceneLoaded both go by the path.
            set { scenePath = value;  }
        }

        /// <summary>
        /// Called when LoadSceneAsync has loaded the scene.
        /// </summary>
        public Action<Scene, LoadSceneMode> OnSceneLoaded;

        #endregion
        // =======================================================================
        #region Getters (Scene)

        public Scene GetSceneByName()
        {
            // SceneManager searches only the scenes currently loaded, so this and the two getters
            // below return an invalid Scene when no loaded scene matches.
            return SceneManager.GetSceneByName(sceneName);
        }

        public Scene GetSceneByPath()
        {
            return SceneManager.GetSceneByPath(scenePath);
        }

        public Scene GetSceneByBuildInex()
        {
            return SceneManager.GetSceneByBuildIndex(SceneBuildIndex);
        }


        #endregion
        // =======================================================================
        #region Loading

        public AsyncOperation LoadSceneByNameAsynch(LoadSceneMode p_mode = LoadSceneMode.Single)
        {
            return SceneManager.LoadSceneAsync(sceneName, p_mode);
        }

        public AsyncOperation LoadSceneByNameAsynch(LoadSceneParameters p_parameters)
        {
            return SceneManager.LoadSceneAsync(sceneName, p_parameters);
        }

        public AsyncOperation LoadSceneByPathAsynch(LoadSceneMode p_mode = LoadSceneMode.Single)
        {
            return SceneManager.LoadSceneAsync(scenePath, p_mode);
        }

        public AsyncOperation LoadSceneByPathAsynch(LoadSceneParameters p_parameters)
        {
            return SceneManager.LoadSceneAsync(scenePath, p_parameters);
        }

        public AsyncOperation LoadSceneByBuildIndexAsync(LoadSceneMode p_mode = LoadSceneMode.Single)
        {
            return SceneManager.LoadSceneAsync(sceneBuildIndex, p_mode);
        }

        public AsyncOperation LoadSceneByBuildIndexAsync(LoadSceneParameters p_parameters)
        {
            return SceneManager.LoadSceneAsync(sceneBuildIndex, p_parameters);
        }

        /// <summary>
        /// Loads the scene by its path, calling OnSceneLoaded once it is loaded.
        /// </summary>
        public AsyncOperation LoadSceneAsync(LoadSceneMode p_mode)
        {
            // The handler is added before the load starts so it is already in place when
            // sceneLoaded fires for this scene; each call adds one subscription.
            SceneManager.sceneLoaded += SceneLoaded;
            return LoadSceneByPathAsynch(p_mode);
        }

        private void SceneLoaded(Scene p_scene, LoadSceneMode p_mode)
        {
            // sceneLoaded fires for every scene Unity loads, so scenes with another path are
            // ignored and the handler stays subscribed until this one arrives.
            if (p_scene.path != scenePath)
                return;

            // Unhooking before invoking means a listener that calls LoadSceneAsync again starts
            // from a single fresh subscription.
            SceneManager.sceneLoaded -= SceneLoaded;
            OnSceneLoaded?.Invoke(p_scene, p_mode);
        }

        #endregion
        // =======================================================================
        #region Non-Async Loading

        public void LoadSceneByName(LoadSceneMode p_mode = LoadSceneMode.Single)
        {
            // These three start the same asynchronous load as the Asynch overloads and drop the
            // AsyncOperation, so the caller cannot follow progress and the scene is not loaded yet
            // when they return.
            LoadSceneByNameAsynch(p_mode);
        }

        public void LoadSceneByPath(LoadSceneMode p_mode = LoadSceneMode.Single)
        {
            LoadSceneByPathAsynch(p_mode);
        }

        public void LoadSceneByBuildIndex(LoadSceneMode p_mode = LoadSceneMode.Single)
        {
            LoadSceneByBuildIndexAsync(p_mode);
        }

        #endregion
        // =======================================================================
        #region Unloading

        public AsyncOperation UnloadSceneByNameAsynch()
        {
            // The parameterless unload overloads pass UnloadSceneOptions.None.
            return UnloadSceneByNameAsynch(UnloadSceneOptions.None);
        }

        public AsyncOperation UnloadSceneByNameAsynch(UnloadSceneOptions p_options)
        {
            return SceneManager.UnloadSceneAsync(sceneName, p_options);
        }

        public AsyncOperation UnloadSceneByPathAsynch()
        {
            return UnloadSceneByPathAsynch(UnloadSceneOptions.None);
        }

        public AsyncOperation UnloadSceneByPathAsynch(UnloadSceneOptions p_options)
        {
            return SceneManager.UnloadSceneAsync(scenePath, p_options);
        }

        public AsyncOperation UnloadSceneByBuildIndexAsync()
        {
            return UnloadSceneByBuildIndexAsync(UnloadSceneOptions.None);
        }

        public AsyncOperation UnloadSceneByBuildIndexAsync(UnloadSceneOptions p_options)
        {
            return SceneManager.UnloadSceneAsync(sceneBuildIndex, p_options);
        }

        #endregion
        // =======================================================================
        #region Deserializing/Serializing
        public void OnAfterDeserialize()
        {
        }

        /// <summary>
        /// Both callbacks are empty, so the three fields are stored and restored exactly as set,
        /// with none derived from another.
        /// </summary>
        public void OnBeforeSerialize()
        {
        }
        #endregion
        // =======================================================================
        #region Operator Overloads

        public static implicit operator string(SceneReference p_sceneReference)
        {
            // The conversion yields the scene name, not the path, so passing a SceneReference
            // where a string is expected works by name.
            return p_sceneReference.SceneName;
        }

        #endregion
        // =======================================================================
    }
}
