// Stand-in for the Unity engine (UnityEngine): components, behaviours and MonoBehaviour with its
// coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
    public partial class Component : Object
    {
        /// <summary>Engine state, no field of the component, so copying its fields leaves it alone.</summary>
        internal GameObject m_GameObject { get; set; }
        /// <summary>Awake has run (components of inactive objects wait for their activation).</summary>
        internal bool m_Awoken;
        /// <summary>OnEnable has run and OnDisable not since.</summary>
        internal bool m_EnabledCalled;
        internal bool m_Started;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;

        public override string name
        {
            get => m_GameObject.name;
            set => m_GameObject.name = value;
        }

        public string tag
        {
            get => m_GameObject.tag;
            set => m_GameObject.tag = value;
        }

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public Component[] GetComponents(Type type) => m_GameObject.GetComponents(type);
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
    }

    public partial class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                PlayerLoop.RefreshEnabled(this);
            }
        }

        public bool isActiveAndEnabled => m_Enabled && !m_Destroyed && m_GameObject.activeInHierarchy;
    }

    public partial class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine at once up to its first yield, then from the player loop.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!m_GameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            return Coroutines.Start(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) Coroutines.Stop(routine);
        }

        public void StopAllCoroutines() => Coroutines.StopAll(this);

    }

    /// <summary>Data objects: CreateInstance runs Awake and OnEnable, as loading an asset does.</summary>
    public partial class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var instance = (ScriptableObject)Activator.CreateInstance(type, true);
            instance.name = "";
            PlayerLoop.SendMessage(instance, "Awake");
            PlayerLoop.SendMessage(instance, "OnEnable");
            return instance;
        }
    }
}
