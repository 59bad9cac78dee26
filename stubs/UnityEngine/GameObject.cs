// Stand-in for the Unity engine (UnityEngine): game objects, their components and activation.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        /// <summary>Set on root objects only; children belong to their root's scene.</summary>
        internal SceneData m_Scene;
        /// <summary>A prefab built with EngineHost.Prefab: never awake, updated or found.</summary>
        internal bool m_IsAsset;

        public int layer;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            m_IsAsset = PlayerLoop.BuildingAsset;
            m_Transform = (Transform)AttachComponent(typeof(Transform), false);
            if (!m_IsAsset) SceneManager.AddRoot(this, SceneManager.TargetScene);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var type in components) AddComponent(type);
        }

        public Transform transform => m_Transform;
        public bool activeSelf => m_ActiveSelf;

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || m_IsAsset || !m_ActiveSelf) return false;
                var parent = m_Transform.m_Parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public Scene scene => new Scene(m_Transform.root.gameObject.m_Scene);

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            var before = PlayerLoop.ActiveStates(this);
            m_ActiveSelf = value;
            PlayerLoop.ApplyActiveChanges(before);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var required in new[] { require.m_Type0, require.m_Type1 })
                    if (required != null && GetComponent(required) == null && !required.IsAbstract)
                        AddComponent(required);
            return AttachComponent(componentType, true);
        }

        /// <summary>Adds the component; with <paramref name="lifecycle"/> it is woken as Unity does.</summary>
        internal Component AttachComponent(Type componentType, bool lifecycle)
        {
            if (componentType == typeof(RectTransform) && m_Transform != null)
            {
                if (m_Transform is RectTransform existing) return existing;
                return RectTransform.Replace(m_Transform);
            }
            var component = (Component)Activator.CreateInstance(componentType, true);
            component.m_GameObject = this;
            m_Components.Add(component);
            if (lifecycle) PlayerLoop.OnComponentAdded(component);
            else PlayerLoop.Register(component);
            return component;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => m_Components.FirstOrDefault(c => !c.m_Destroyed && type.IsInstanceOfType(c));

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T[] GetComponents<T>() => m_Components.Where(c => !c.m_Destroyed).OfType<T>().ToArray();

        public Component[] GetComponents(Type type) => m_Components.Where(c => !c.m_Destroyed && type.IsInstanceOfType(c)).ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            Collect(this, includeInactive, result);
            return result.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.m_IsAsset) return;
            result.AddRange(go.GetComponents<T>());
            foreach (var child in go.m_Transform.m_Children.ToArray())
                Collect(child.gameObject, includeInactive, result);
        }

        /// <summary>
        /// This stub checks each object from itself up to the root whether it is active or not,
        /// unlike Unity, whose GetComponentInParent skips components on inactive objects unless
        /// includeInactive is set.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = m_Transform; t != null; t = t.m_Parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        /// <summary>The first active object with that name, or whose path ends with "a/b" ("/a/b": from a root).</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            bool fromRoot = name.StartsWith("/");
            bool Matches(Transform t, int i) =>
                t != null && t.name == parts[i] && (i == 0 ? !fromRoot || t.parent == null : Matches(t.parent, i - 1));
            return SceneManager.AllLiveGameObjects().FirstOrDefault(g => g.activeInHierarchy && Matches(g.transform, parts.Length - 1));
        }

        /// <summary>
        /// Any tag string is accepted here, and a tag nobody uses gives an empty array, unlike
        /// Unity, which throws when the tag is not defined in the project.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            SceneManager.AllLiveGameObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

    }
}
