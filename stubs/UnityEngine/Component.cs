// Stand-in for UnityEngine (Unity's engine, which can't be had here): Component, Behaviour, MonoBehaviour, ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;
        internal bool _awoken;

        public GameObject gameObject { get { return _gameObject; } }

        public Transform transform { get { return _gameObject._transform; } }

        internal override string GetName() { return _gameObject != null ? _gameObject.name : _name; }

        internal override void SetName(string value) { if (_gameObject != null) _gameObject.name = value; }

        internal void Attach(GameObject go)
        {
            _gameObject = go;
            go._components.Add(this);
        }

        // The GameObject became active in the scene: first Awake, then OnEnable.
        internal virtual void OnBecameActive()
        {
            if (_awoken) return;
            _awoken = true;
        }

        internal virtual void OnBecameInactive() { }

        internal virtual void SendDestroyMessages() { }

        internal override void DestroyNow()
        {
            if (_destroyed) return;
            // Unity's log for this case goes on to tell the caller to destroy the game object
            // instead; here only the first sentence is written.
            if (this is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + name + "'.");
                return;
            }
            SendDestroyMessages();
            _gameObject._components.Remove(this);
            _destroyed = true;
        }

        // Unity 4's shortcuts.
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (_awoken && !_destroyed && _gameObject._activeInHierarchy) Messages.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }

        internal override void OnBecameActive()
        {
            if (!_awoken)
            {
                _awoken = true;
                if (this is MonoBehaviour mb) EngineLoop._behaviours.Add(mb);
                Messages.Call(this, "Awake");
                if (_destroyed || !_gameObject._activeInHierarchy) return;
            }
            if (_enabled) Messages.Call(this, "OnEnable");
        }

        internal override void OnBecameInactive()
        {
            if (_awoken && _enabled) Messages.Call(this, "OnDisable");
        }

        internal override void SendDestroyMessages()
        {
            if (!_awoken) return;
            if (_enabled && _gameObject._activeInHierarchy) Messages.Call(this, "OnDisable");
            Messages.Call(this, "OnDestroy");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _started;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (_destroyed || !_gameObject.activeInHierarchy || !_gameObject._inScene)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return EngineLoop.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = Messages.Invoke(this, methodName, value, true) as IEnumerator;
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            Coroutine c = StartCoroutine(routine);
            if (c != null) c._methodName = methodName;
            return c;
        }

        public void StopCoroutine(string methodName) { EngineLoop.StopCoroutines(this, c => c._methodName == methodName); }

        public void StopAllCoroutines() { EngineLoop.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }

        public void CancelInvoke() { EngineLoop._invokes.RemoveAll(i => i.owner == this); }

        public void CancelInvoke(string methodName) { EngineLoop._invokes.RemoveAll(i => i.owner == this && i.method == methodName); }

        public bool IsInvoking(string methodName) { return EngineLoop._invokes.Exists(i => i.owner == this && i.method == methodName); }

        internal override void OnBecameInactive()
        {
            base.OnBecameInactive();
            StopAllCoroutines();
        }

        internal override void SendDestroyMessages()
        {
            StopAllCoroutines();
            CancelInvoke();
            base.SendDestroyMessages();
            EngineLoop._behaviours.Remove(this);
        }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            Messages.Call(so, "Awake");
            Messages.Call(so, "OnEnable");
            return so;
        }
    }
}
