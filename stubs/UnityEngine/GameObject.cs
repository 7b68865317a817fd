// Stand-in for the Unity engine (UnityEngine.GameObject): a node of the live scene list with its
// components, active state, AddComponent (Awake and OnEnable at once) and Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_isAsset;
        private Transform m_transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool isAsset)
        {
            this.name = name;
            m_isAsset = isAsset;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (!isAsset) EngineLoop.Register(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_transform; } }
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed || m_isAsset) return false;
                for (Transform t = m_transform; t != null; t = t.parent)
                    if (!t.gameObject.m_activeSelf) return false;
                return true;
            }
        }
        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws for a tag that is not defined
        /// in the project's tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            bool wasActive = activeInHierarchy;
            m_activeSelf = value;
            bool isActive = activeInHierarchy;
            if (wasActive != isActive) EngineLoop.HierarchyActiveChanged(this, isActive);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            if (activeInHierarchy) EngineLoop.Activate(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() { return Collect<T>(false, true, false); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = Collect<T>(true, includeInactive, true);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return Collect<T>(true, false, false); }

        internal T[] Collect<T>(bool children, bool includeInactive, bool firstOnly)
        {
            List<T> found = new List<T>();
            CollectInto(found, children, includeInactive, firstOnly);
            return found.ToArray();
        }

        private void CollectInto<T>(List<T> found, bool children, bool includeInactive, bool firstOnly)
        {
            if (!includeInactive && children && !activeInHierarchy) return;
            foreach (Component c in m_components)
            {
                if (!c.m_destroyed && c is T t) { found.Add(t); if (firstOnly) return; }
            }
            if (!children) return;
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                child.gameObject.CollectInto(found, true, includeInactive, firstOnly);
                if (firstOnly && found.Count > 0) return;
            }
        }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in m_components.ToArray())
                if (c is MonoBehaviour mb && !c.m_destroyed)
                    received |= EngineLoop.CallMessage(mb, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        /// <summary>
        /// The options argument is ignored and every level is sent with DontRequireReceiver, so no
        /// error is logged when nothing receives the message; in Unity, the default RequireReceiver
        /// logs an error in that case.
        /// </summary>
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in m_transform.m_children.ToArray())
                if (child.gameObject.activeInHierarchy) child.gameObject.BroadcastMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }


        public static GameObject Find(string name)
        {
            if (name == null) return null;
            string[] path = name.Trim('/').Split('/');
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (go.name != path[0] || !go.activeInHierarchy) continue;
                if (name.StartsWith("/") && go.transform.parent != null) continue;
                Transform t = go.transform;
                for (int i = 1; i < path.Length && t != null; i++) t = t.Find(path[i]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
