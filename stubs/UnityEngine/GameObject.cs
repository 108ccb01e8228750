// Stand-in for Unity's GameObject (engine not available here): components, activation, Find, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool keepOnLoad;
        internal bool asset;
        Transform transformField;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { Host.AddRoot(this); }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool detached)
        {
            this.name = name;
            transformField = new Transform();
            transformField.Attach(this);
        }

        public Transform transform { get { return transformField; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfField; } }
        public bool activeInHierarchy
        {
            // A destroyed object reads as inactive in this stub, while Unity throws
            // MissingReferenceException when a property of a destroyed GameObject is read.
            get { return activeSelfField && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        /// <summary>
        /// Any string is accepted as a tag in this stub, while Unity rejects a tag that is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag = "Untagged";

        public void SetActive(bool value)
        {
            if (value == activeSelfField) return;
            bool before = activeInHierarchy;
            activeSelfField = value;
            if (!value) deactivating.Add(this);
            try { if (before != activeInHierarchy) Activate(value); }
            finally { deactivating.Remove(this); }
        }

        // The objects whose SetActive(false) is running: their hierarchy can't be changed meanwhile.
        internal static readonly List<GameObject> deactivating = new List<GameObject>();

        // Wakes (Awake, OnEnable) or puts to sleep (OnDisable) the components of this hierarchy.
        internal void Activate(bool on)
        {
            if (asset) return;
            foreach (Component c in components.ToArray())
                if (on) c.Wake(); else c.Sleep();
            foreach (Transform child in transform.Children())
                if (child.gameObject.activeSelf) child.gameObject.Activate(on);
        }

        internal void ReplaceTransform(Type type)
        {
            var t = (Transform)Activator.CreateInstance(type, true);
            t.CopyLocal(transformField);
            t.Attach(this);
            Transform old = transformField;
            components.Remove(t);
            components[components.IndexOf(old)] = t;
            transformField = t;
            if (old.parent != null) t.Attach(old.parent);
            foreach (Transform child in old.Children()) child.Attach(t);
            old.Detach();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(string className)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => t.Name == className && typeof(Component).IsAssignableFrom(t));
            if (type == null)
            {
                Debug.LogError("AddComponent asking for invalid class name: " + className);
                return null;
            }
            return AddComponent(type);
        }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (!(transformField.GetType() == type)) ReplaceTransform(type);
                return transformField;
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (need != null && GetComponent(need) == null) AddComponent(need);
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            if (activeInHierarchy) c.Wake();
            return c;
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
        public Component[] GetComponents(Type type) { return components.Where(type.IsInstanceOfType).ToArray(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public Component GetComponentInChildren(Type type) { return GetComponentsInChildren<Component>().FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                found.AddRange(components.OfType<T>());
                foreach (Transform child in transform.Children()) found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            }
            return found.ToArray();
        }

        // A leading "/" finds root objects only; a name with "/" is a path from parent to child.
        public static GameObject Find(string name)
        {
            string[] path = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject g in Host.SceneObjects())
            {
                if (g.name != path[0] || (name.StartsWith("/") && g.transform.parent != null)) continue;
                Transform t = path.Length == 1 ? g.transform : g.transform.Find(path[1]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                received |= Host.Call(c, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
