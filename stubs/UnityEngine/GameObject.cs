// Stand-in for the Unity engine (UnityEngine): a scene object holding components, with tag,
// layer and Unity 3's per-object active flag.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_active = true;
        internal bool m_keepOnLoad;
        internal bool m_isPrefab;
        Transform m_transform;
        string m_tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (register) Host.Register(this);
        }

        internal bool activeSelf { get { return m_active && !m_destroyed; } }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

        public string tag
        {
            get { return m_tag; }
            // Any string is stored here, and CompareTag and the tag searches below only compare
            // strings; Unity rejects a tag that is not defined in the Tag Manager.
            set { m_tag = value; }
        }

        /// <summary>
        /// Any integer is kept here; Unity accepts only layers 0 to 31 and logs an error otherwise.
        /// </summary>
        public int layer { get; set; }

        public bool active
        {
            get { return m_active; }
            set
            {
                if (m_active == value) return;
                m_active = value;
                Host.OnActiveChanged(this, value);
            }
        }

        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (Transform child in m_transform.m_children.ToArray())
                child.gameObject.SetActiveRecursively(state);
        }

        public bool CompareTag(string tag) { return m_tag == tag; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType) { return Host.AddComponent(this, componentType, true); }

        public Component AddComponent(string className)
        {
            Type t = Host.FindType(className);
            if (t == null)
            {
                Debug.LogError("AddComponent asking for invalid class name '" + className + "'");
                return null;
            }
            return AddComponent(t);
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_components)
                if (!c.m_destroyed && Host.TypeNameMatches(c.GetType(), type)) return c;
            return null;
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return (T)GetComponentInChildren(typeof(T));
        }

        public Component GetComponentInChildren(Type type)
        {
            if (activeSelf)
            {
                Component c = GetComponent(type);
                if (c != null) return c;
            }
            foreach (Transform child in m_transform.m_children)
            {
                Component c = child.gameObject.GetComponentInChildren(type);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            List<T> list = new List<T>();
            CollectInChildren(typeof(T), includeInactive, list);
            return list.ToArray();
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            List<Component> list = new List<Component>();
            CollectInChildren(type, false, list);
            return list.ToArray();
        }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> list = new List<T>();
            foreach (Component c in m_components)
                if (!c.m_destroyed && c is T) list.Add((T)c);
            return list.ToArray();
        }

        void CollectInChildren<T>(Type type, bool includeInactive, List<T> list) where T : class
        {
            if (includeInactive || activeSelf)
                foreach (Component c in m_components)
                    if (!c.m_destroyed && type.IsInstanceOfType(c)) list.Add(c as T);
            foreach (Transform child in m_transform.m_children)
                child.gameObject.CollectInChildren(type, includeInactive, list);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Host.SendMessageTo(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = m_transform; t != null; t = t.parent)
                received |= Host.SendMessageTo(t.gameObject, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = Host.SendMessageTo(this, methodName, value);
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                child.gameObject.BroadcastMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
                received = true;
            }
            // Any child at all counts as a receiver here, so this error appears only for an object
            // that has no children and no such method; Unity reports it when nothing in the whole
            // hierarchy receives the message.
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        /// <summary>Runs a coroutine owned by the object itself (stops when it is destroyed or deactivated).</summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(null, this, routine, null); }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            string first = path.Split('/')[0];
            foreach (GameObject go in Host.SceneObjects)
            {
                if (!go.activeSelf) continue;
                if (path.Contains("/"))
                {
                    if (go.transform.parent != null || go.name != first) continue;
                    Transform t = go.transform.Find(path.Substring(first.Length + 1));
                    if (t != null && t.gameObject.activeSelf) return t.gameObject;
                }
                else if (go.name == name) return go;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

        /// <summary>
        /// An undefined tag gives an empty array here, where Unity throws an exception for it.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Host.SceneObjects)
                if (go.activeSelf && go.m_tag == tag) list.Add(go);
            return list.ToArray();
        }
    }
}
