// Stand-in for UnityEngine (Unity's engine, which can't be had here): GameObject, its components, activity and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal readonly Transform _transform;
        internal bool _activeSelf = true;
        internal bool _activeInHierarchy;
        internal bool _dying;
        internal bool _inScene; // false for prefab templates and for clones still being built
        string _tag = "Untagged";

        /// <summary>
        /// Any int is accepted as the layer here, while Unity reports an error for a layer outside
        /// 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { Activate(); }

        // A GameObject outside the scene: no messages until Activate (prefab templates, clones being built).
        internal GameObject(string name, bool dormant)
        {
            _name = name ?? "";
            _transform = new Transform();
            _transform.Attach(this);
        }

        public GameObject gameObject { get { return this; } }

        public Transform transform { get { return _transform; } }

        public string tag
        {
            get { return _tag; }
            // Any string is stored as the tag in this stub, while Unity throws when the tag is not
            // defined in the project's tag list.
            set { _tag = value; }
        }

        // Unity 4's shortcuts.
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy { get { return _inScene ? _activeInHierarchy : ActiveChain; } }

        internal bool ActiveChain { get { return _activeSelf && (_transform._parent == null || _transform._parent.gameObject.ActiveChain); } }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            _activeSelf = value;
            RefreshActive();
        }

        // Puts this tree into the scene: components get Awake/OnEnable where active.
        internal void Activate()
        {
            if (_destroyed) return;
            MarkInScene();
            RefreshActive();
        }

        void MarkInScene()
        {
            if (!_inScene)
            {
                _inScene = true;
                EngineLoop._objects.Add(this);
            }
            foreach (Transform child in _transform._children) child.gameObject.MarkInScene();
        }

        // Recomputes activeInHierarchy and sends OnEnable/OnDisable (and a first Awake) where it changed.
        // As in Unity, the whole subtree has its new state before the first message: a parent's OnEnable sees its
        // children active.
        internal void RefreshActive()
        {
            List<GameObject> changed = new List<GameObject>();
            MarkActive(changed);
            foreach (GameObject go in changed)
            {
                bool now = go._activeInHierarchy;
                if (go._activeMarked != now) continue; // changed again by an earlier message
                foreach (Component c in go._components.ToArray())
                {
                    if (c._destroyed) continue;
                    if (now != go._activeInHierarchy) break;
                    if (now) c.OnBecameActive();
                    else c.OnBecameInactive();
                }
            }
        }

        bool _activeMarked;

        void MarkActive(List<GameObject> changed)
        {
            Transform p = _transform._parent;
            bool now = _inScene && !_destroyed && _activeSelf && (p == null || p.gameObject._activeInHierarchy);
            if (now == _activeInHierarchy) return;
            _activeInHierarchy = now;
            _activeMarked = now;
            changed.Add(this);
            foreach (Transform child in _transform._children) child.gameObject.MarkActive(changed);
        }

        public Component AddComponent(Type componentType) { return AddComponent(componentType, 0); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T), 0); }

        // fill: false leaves the placeholders to the caller (a prefab sets its fields first).
        internal Component AddComponent(Type type, int depth, bool fill = true)
        {
            if (type == typeof(Transform)) return _transform;
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && GetComponent(t) == null) AddComponent(t, depth);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            if (fill) Placeholders.Fill(c, depth);
            if (_activeInHierarchy) c.OnBecameActive();
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
                if (!c._destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in _components)
                if (!c._destroyed && c is T t) return t;
            return default(T);
        }

        public Component[] GetComponents(Type type) { return Collect<Component>(type, 0, true).ToArray(); }

        public T[] GetComponents<T>() { return Collect<T>(typeof(T), 0, true).ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<T> all = Collect<T>(typeof(T), 1, includeInactive);
            return all.Count > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return Collect<T>(typeof(T), 1, false).ToArray(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(typeof(T), 1, includeInactive).ToArray(); }

        // direction: 0 = this object only, 1 = this and its children depth first, -1 = this and its parents.
        internal List<T> Collect<T>(Type type, int direction, bool includeInactive)
        {
            List<T> found = new List<T>();
            CollectInto(found, type, direction, includeInactive);
            return found;
        }

        void CollectInto<T>(List<T> found, Type type, int direction, bool includeInactive)
        {
            if (direction != 0 && !includeInactive && !activeInHierarchy)
            {
                if (direction < 0 && _transform._parent != null) _transform._parent.gameObject.CollectInto(found, type, direction, false);
                return;
            }
            foreach (Component c in _components)
                if (!c._destroyed && type.IsInstanceOfType(c)) found.Add((T)(object)c);
            if (direction > 0)
                foreach (Transform child in _transform._children) child.gameObject.CollectInto(found, type, direction, includeInactive);
            else if (direction < 0 && _transform._parent != null)
                _transform._parent.gameObject.CollectInto(found, type, direction, includeInactive);
        }

        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject go in EngineLoop._objects)
            {
                if (!go._activeInHierarchy || go._destroyed || go.name != parts[0]) continue;
                if (rooted && go._transform._parent != null) continue;
                if (parts.Length == 1) return go;
                Transform t = go._transform.Find(parts[1]);
                if (t != null && t.gameObject._activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = Messages.SendTo(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal override void DestroyNow()
        {
            if (_destroyed) return;
            SendDestroyMessages();
            _transform.SetParentRaw(null);
            MarkDestroyed();
        }

        // Children that the messages add (a panel opened by a closing one) get their messages too.
        void SendDestroyMessages()
        {
            _dying = true;
            foreach (Component c in _components.ToArray()) c.SendDestroyMessages();
            Transform child;
            while ((child = _transform._children.Find(t => !t.gameObject._dying)) != null) child.gameObject.SendDestroyMessages();
        }

        void MarkDestroyed()
        {
            _destroyed = true;
            _activeInHierarchy = false;
            EngineLoop._objects.Remove(this);
            foreach (Component c in _components) c._destroyed = true;
            foreach (Transform child in _transform._children) child.gameObject.MarkDestroyed();
        }
    }
}
