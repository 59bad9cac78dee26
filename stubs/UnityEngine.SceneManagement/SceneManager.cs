// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes registered by the host as
// builders, loaded singly or additively, at once or over frames, and unloaded.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public enum UnloadSceneOptions
    {
        None = 0,
        UnloadAllEmbeddedSceneObjects = 1
    }

    public struct LoadSceneParameters
    {
        public LoadSceneMode loadSceneMode;
    }

    internal sealed class SceneData
    {
        private static int s_NextHandle;
        public readonly int handle = ++s_NextHandle;
        public string name;
        public string path;
        public int buildIndex = -1;
        public readonly List<GameObject> roots = new List<GameObject>();
    }

    public struct Scene : IEquatable<Scene>
    {
        private readonly SceneData m_Data;

        internal Scene(SceneData data) { m_Data = data; }

        internal SceneData Data => m_Data;

        public int handle => m_Data?.handle ?? 0;
        public string name => m_Data?.name;
        public string path => m_Data?.path;
        public int buildIndex => m_Data?.buildIndex ?? -1;

        public GameObject[] GetRootGameObjects() => m_Data == null ? new GameObject[0] : m_Data.roots.Where(g => !g.m_Destroyed).ToArray();

        public static bool operator ==(Scene a, Scene b) => a.m_Data == b.m_Data;
        public static bool operator !=(Scene a, Scene b) => a.m_Data != b.m_Data;
        public bool Equals(Scene other) => m_Data == other.m_Data;
        public override bool Equals(object other) => other is Scene s && Equals(s);
        public override int GetHashCode() => handle;
    }

    public static partial class SceneManager
    {
        private struct BuildScene
        {
            public string name;
            public string path;
            public Action build;
        }

        private static readonly List<BuildScene> buildScenes = new List<BuildScene>();
        private static readonly List<SceneData> loaded = new List<SceneData>();
        private static SceneData active;
        private static SceneData dontDestroyOnLoad;
        private static SceneData building;
        private static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        private static (int index, LoadSceneMode mode)? pendingLoad;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static int sceneCountInBuildSettings => buildScenes.Count;

        static SceneManager()
        {
            Reset();
        }

        /// <summary>Where new root objects go: the scene being built, else the active one.</summary>
        internal static SceneData TargetScene => building ?? active;

        internal static void Reset()
        {
            buildScenes.Clear();
            loaded.Clear();
            operations.Clear();
            pendingLoad = null;
            building = null;
            dontDestroyOnLoad = null;
            sceneLoaded = null;
            active = new SceneData { name = "Untitled", path = "" };
            loaded.Add(active);
        }

        internal static int Register(string name, Action build)
        {
            buildScenes.Add(new BuildScene { name = name, path = $"Assets/Scenes/{name}.unity", build = build });
            return buildScenes.Count - 1;
        }

        internal static void AddRoot(GameObject go, SceneData scene)
        {
            go.m_Scene = scene;
            scene?.roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            go.m_Scene?.roots.Remove(go);
            go.m_Scene = null;
        }

        internal static void SetRootIndex(GameObject go, int index)
        {
            var roots = go.m_Scene?.roots;
            if (roots == null) return;
            roots.Remove(go);
            roots.Insert(Mathf.Clamp(index, 0, roots.Count), go);
        }

        internal static void MoveToDontDestroyOnLoad(GameObject root)
        {
            dontDestroyOnLoad ??= new SceneData { name = "DontDestroyOnLoad", path = "" };
            if (root.m_Scene == dontDestroyOnLoad || root.m_IsAsset) return;
            RemoveRoot(root);
            AddRoot(root, dontDestroyOnLoad);
        }

        /// <summary>Every object of the loaded scenes, parents before children.</summary>
        internal static List<GameObject> AllLiveGameObjects()
        {
            var all = new List<GameObject>();
            void Walk(GameObject go)
            {
                if (go.m_Destroyed) return;
                all.Add(go);
                foreach (var child in go.transform.m_Children.ToArray()) Walk(child.gameObject);
            }
            foreach (var scene in loaded.ToArray())
                foreach (var root in scene.roots.ToArray()) Walk(root);
            if (dontDestroyOnLoad != null)
                foreach (var root in dontDestroyOnLoad.roots.ToArray()) Walk(root);
            return all;
        }

        public static Scene GetActiveScene() => new Scene(active);

        public static bool SetActiveScene(Scene scene)
        {
            if (scene.Data == null || !loaded.Contains(scene.Data)) return false;
            active = scene.Data;
            return true;
        }

        public static Scene GetSceneByName(string name) => new Scene(loaded.FirstOrDefault(s => s.name == name || s.path == name));

        public static Scene GetSceneByPath(string scenePath) => new Scene(loaded.FirstOrDefault(s => s.path == scenePath));

        public static Scene GetSceneByBuildIndex(int buildIndex) => new Scene(loaded.FirstOrDefault(s => s.buildIndex == buildIndex));

        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            if (go.transform.parent != null || scene.Data == null) return;
            RemoveRoot(go);
            AddRoot(go, scene.Data);
        }

        private static int IndexOf(string sceneName) =>
            buildScenes.FindIndex(s => s.name == sceneName || s.path == sceneName || s.path == $"Assets/{sceneName}.unity");

        /// <summary>As in Unity, the scene is loaded at the start of the next frame.</summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!Check(sceneBuildIndex, sceneBuildIndex.ToString())) return;
            pendingLoad = (sceneBuildIndex, mode);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => LoadScene(IndexOf(sceneName), mode);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!Check(sceneBuildIndex, sceneBuildIndex.ToString())) return null;
            var operation = new AsyncOperation(() => Load(sceneBuildIndex, mode), true);
            operations.Add(operation);
            return operation;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            int index = IndexOf(sceneName);
            return Check(index, sceneName) ? LoadSceneAsync(index, mode) : null;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneParameters parameters) => LoadSceneAsync(sceneBuildIndex, parameters.loadSceneMode);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneParameters parameters) => LoadSceneAsync(sceneName, parameters.loadSceneMode);

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            var data = scene.Data;
            if (data == null || !loaded.Contains(data))
            {
                // This stub logs an error and returns null; Unity throws an ArgumentException with
                // this message instead.
                Debug.LogError("Scene to unload is invalid");
                return null;
            }
            // Unity refuses to unload the last loaded scene and returns null; this stub queues it,
            // and once it is gone the active scene holds no data.
            var operation = new AsyncOperation(() => Unload(data), false);
            operations.Add(operation);
            return operation;
        }

        /// <summary>
        /// The options argument is ignored here; in Unity, UnloadAllEmbeddedSceneObjects also
        /// unloads the assets embedded in the scene.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(string sceneName, UnloadSceneOptions options = UnloadSceneOptions.None) => UnloadSceneAsync(GetSceneByName(sceneName));

        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex, UnloadSceneOptions options = UnloadSceneOptions.None) => UnloadSceneAsync(GetSceneByBuildIndex(sceneBuildIndex));

        private static bool Check(int index, string sceneName)
        {
            if (index >= 0 && index < buildScenes.Count) return true;
            Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
            return false;
        }

        /// <summary>Called by the player loop: runs the pending LoadScene, if any.</summary>
        internal static void ProcessPendingLoad()
        {
            if (pendingLoad == null) return;
            var (index, mode) = pendingLoad.Value;
            pendingLoad = null;
            Load(index, mode);
        }

        internal static void TickOperations()
        {
            foreach (var operation in operations.ToArray())
            {
                operation.Tick();
                if (operation.isDone) operations.Remove(operation);
            }
        }

        /// <summary>Loads at once; <paramref name="before"/> runs in the new scene before its objects are made.</summary>
        internal static Scene Load(int index, LoadSceneMode mode, Action before = null)
        {
            if (mode == LoadSceneMode.Single)
                foreach (var scene in loaded.ToArray()) Unload(scene);

            var entry = buildScenes[index];
            var data = new SceneData { name = entry.name, path = entry.path, buildIndex = index };
            loaded.Add(data);
            if (mode == LoadSceneMode.Single || active == null) active = data;

            var previous = building;
            building = data;
            before?.Invoke();
            PlayerLoop.BeginDefer();
            try
            {
                entry.build?.Invoke();
            }
            finally
            {
                building = previous;
                PlayerLoop.EndDefer();
            }
            sceneLoaded?.Invoke(new Scene(data), mode);
            return new Scene(data);
        }

        private static void Unload(SceneData data)
        {
            foreach (var root in data.roots.ToArray()) PlayerLoop.DestroyNow(root);
            loaded.Remove(data);
            if (active == data) active = loaded.FirstOrDefault();
        }
    }
}

namespace UnityEngine
{
    /// <summary>A scene load or unload that advances a step each frame (0.3, 0.6, 0.9, then done).</summary>
    public partial class AsyncOperation : YieldInstruction
    {
        private readonly Action m_Complete;
        private readonly bool m_WaitsForActivation;
        private float m_Progress;

        public bool allowSceneActivation = true;

        internal AsyncOperation(Action complete, bool waitsForActivation)
        {
            m_Complete = complete;
            m_WaitsForActivation = waitsForActivation;
        }

        public float progress => m_Progress;
        public bool isDone { get; private set; }

        internal void Tick()
        {
            if (isDone) return;
            if (m_Progress < 0.9f)
            {
                m_Progress = Mathf.Min(0.9f, m_Progress + 0.3f);
                return;
            }
            if (m_WaitsForActivation && !allowSceneActivation) return;
            m_Complete();
            m_Progress = 1f;
            isDone = true;
        }
    }
}
