// Stand-in for UnityEngine (Unity's engine, which can't be had here): the frame loop that the host drives in Unity's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
            public float repeat;
        }

        internal static readonly List<GameObject> _objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> _invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> _destroyQueue = new List<KeyValuePair<Object, float>>();
        static string _resourcesPath;
        const float Epsilon = 1e-4f;

        // Set by Application.Quit.
        public static bool quitRequested { get; set; }

        // The last exception that a message, coroutine or Invoke threw (Unity logs it and goes on).
        public static Exception lastException { get; set; }

        // The folder that Resources.Load reads: 001_Assets/Resources, found by walking up from the
        // current directory and from the application's folder, unless set.
        public static string resourcesPath
        {
            get { return _resourcesPath ?? (_resourcesPath = FindResources()); }
            set { _resourcesPath = value; }
        }

        static string FindResources()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    string p = Path.Combine(d.FullName, "001_Assets", "Resources");
                    if (Directory.Exists(p)) return p;
                }
            }
            return Path.Combine(Directory.GetCurrentDirectory(), "001_Assets", "Resources");
        }

        // One frame: pending Start, Update, coroutines, Invoke timers, LateUpdate, end-of-frame coroutines, Destroy.
        public static void RunFrame()
        {
            Time.Advance();
            MonoBehaviour[] list = _behaviours.ToArray();
            foreach (MonoBehaviour b in list)
            {
                if (b._started || !Live(b)) continue;
                b._started = true;
                Messages.Call(b, "Start");
            }
            foreach (MonoBehaviour b in list)
                if (b._started && Live(b)) Messages.Call(b, "Update");
            RunCoroutines(false);
            RunInvokes();
            foreach (MonoBehaviour b in list)
                if (b._started && Live(b)) Messages.Call(b, "LateUpdate");
            RunCoroutines(true);
            // Destroys run after the end-of-frame coroutines here, while Unity destroys objects
            // before rendering, so those coroutines would already find them gone.
            RunDestroys();
        }

        static bool Live(MonoBehaviour b) { return !b._destroyed && b._enabled && b._gameObject._activeInHierarchy; }

        // Unity's quit: every behaviour gets OnDisable before any is destroyed; the objects stay active, so what
        // OnDisable opens (a panel opened by a closing one) is made as at any time, and goes with the rest.
        public static void DisableAll()
        {
            foreach (MonoBehaviour b in _behaviours.ToArray())
            {
                if (!Live(b)) continue;
                b._enabled = false;
                Messages.Call(b, "OnDisable");
            }
        }

        // Destroys every object and clears the engine's state (time, PlayerPrefs, random numbers, loaded resources).
        // Objects that OnDisable/OnDestroy make while the others go (a panel opened by a closing one) go too.
        public static void Reset()
        {
            for (int round = 0; round < 10 && _objects.Count > 0; round++)
            {
                foreach (GameObject go in _objects.ToArray())
                    if (!go._destroyed && go._transform._parent == null) go.DestroyNow();
                foreach (GameObject go in _objects.ToArray()) go.DestroyNow();
            }
            _objects.Clear();
            _behaviours.Clear();
            _coroutines.Clear();
            _invokes.Clear();
            _destroyQueue.Clear();
            Resources.Clear();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            // Seeding with 0 repeats the same random numbers after every reset, while Unity seeds
            // from a varying value at startup.
            Random.InitState(0);
            Application.Reset();
            quitRequested = false;
            lastException = null;
        }

        internal static void QueueDestroy(Object obj, float at) { _destroyQueue.Add(new KeyValuePair<Object, float>(obj, at)); }

        static void RunDestroys()
        {
            for (int round = 0; round < 10; round++)
            {
                List<KeyValuePair<Object, float>> due = _destroyQueue.FindAll(p => p.Value <= Time.time + Epsilon);
                if (due.Count == 0) return;
                _destroyQueue.RemoveAll(p => p.Value <= Time.time + Epsilon);
                foreach (KeyValuePair<Object, float> p in due) p.Key.DestroyNow();
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            _invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in _invokes.ToArray())
            {
                if (!_invokes.Contains(inv)) continue;
                if (inv.owner._destroyed) { _invokes.Remove(inv); continue; }
                if (Time.time + Epsilon < inv.at) continue;
                if (inv.repeat < 0f) _invokes.Remove(inv);
                else inv.at += Math.Max(inv.repeat, Time.deltaTime);
                if (!Messages.Has(inv.owner, inv.method))
                    Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                else Messages.Invoke(inv.owner, inv.method, null, false);
            }
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { _owner = owner, _routine = routine, _methodName = methodName };
            _coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in _coroutines)
                if (c._owner == (object)owner && !c._done && match(c)) c._done = true;
        }

        static void Step(Coroutine c)
        {
            c._frame = Time.frameCount;
            bool more;
            try { more = c._routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more || c._done)
            {
                c._done = true;
                foreach (Coroutine waiter in _coroutines.ToArray())
                    if (!waiter._done && waiter._wait == c && !waiter._owner._destroyed) Step(waiter);
                return;
            }
            object y = c._routine.Current;
            c._wait = y;
            if (y is WaitForSeconds w) c._resumeAt = Time.time + w._seconds;
            else if (y is IEnumerator nested) c._wait = Start(c._owner, nested, null);
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            object w = c._wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || c._frame == Time.frameCount) return false;
            if (w is WaitForSeconds) return Time.time + Epsilon >= c._resumeAt;
            if (w is Coroutine child) return child._done;
            if (w is WWW www) return www.isDone;
            if (w is AsyncOperation op) return op.isDone;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in _coroutines.ToArray())
            {
                if (c._done) continue;
                if (c._owner._destroyed) { c._done = true; continue; }
                if (Ready(c, endOfFrame)) Step(c);
            }
            _coroutines.RemoveAll(c => c._done);
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            lastException = e;
            Debug.LogException(e);
        }
    }

    // Finds and calls the methods that Unity calls by name (life cycle, SendMessage, Invoke, StartCoroutine(string)).
    internal static class Messages
    {
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> _cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

        static MethodInfo[] Find(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            if (_cache.TryGetValue(key, out MethodInfo[] found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.ContainsGenericParameters && m.GetParameters().Length <= 1) list.Add(m);
            return _cache[key] = list.ToArray();
        }

        static MethodInfo Pick(Type type, string name, object arg, bool withArg)
        {
            MethodInfo zero = null, one = null;
            foreach (MethodInfo m in Find(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) { if (zero == null) zero = m; }
                else if (one == null && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) one = m;
            }
            return withArg && one != null ? one : zero ?? one;
        }

        internal static bool Has(Object target, string name) { return Pick(target.GetType(), name, null, false) != null; }

        // Calls a life-cycle message with no argument; a Start that is a coroutine is started as one.
        internal static void Call(Object target, string name)
        {
            MethodInfo m = Pick(target.GetType(), name, null, false);
            if (m == null || m.GetParameters().Length != 0) return;
            object result = Run(target, m, null);
            if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
        }

        internal static object Invoke(Object target, string name, object arg, bool withArg)
        {
            MethodInfo m = Pick(target.GetType(), name, arg, withArg);
            return m == null ? null : Run(target, m, arg);
        }

        static object Run(Object target, MethodInfo m, object arg)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try { return m.Invoke(target, args); }
            catch (Exception e) { EngineLoop.Report(e); return null; }
        }

        // SendMessage to one active GameObject: every MonoBehaviour on it that has the method.
        internal static bool SendTo(GameObject go, string name, object arg)
        {
            bool received = false;
            if (!go.activeInHierarchy) return false;
            foreach (Component c in go._components.ToArray())
            {
                if (c._destroyed || !(c is MonoBehaviour)) continue;
                MethodInfo m = Pick(c.GetType(), name, arg, arg != null);
                if (m == null) continue;
                received = true;
                Run(c, m, arg);
            }
            return received;
        }
    }

    // Blank placeholders for the serialized Component/GameObject fields that a prefab's wiring would have set.
    internal static class Placeholders
    {
        const int MaxDepth = 3;

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral) return false;
#pragma warning disable SYSLIB0050
            return (f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField), true);
#pragma warning restore SYSLIB0050
        }

        // The field types that Unity's serialization keeps (Dictionary, delegates and the like are not kept).
        internal static bool IsSerializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableItem(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableItem(t.GetGenericArguments()[0]);
            return IsSerializableItem(t);
        }

        static bool IsSerializableItem(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray || t.IsGenericType || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.Namespace == "UnityEngine") return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
            return t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static bool IsSceneRef(Type t)
        {
            return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.ContainsGenericParameters);
        }

        /// <summary>
        /// Unity leaves a GameObject or Component field that nothing wired as null. Here, up to
        /// MaxDepth levels deep, such a null field gets a child object that Make finds or creates.
        /// It stays null only when its type is abstract or MonoBehaviour, or when its game class
        /// compares it with null.
        /// </summary>
        internal static void Fill(Component c, int depth)
        {
            for (Type type = c.GetType(); type != null && type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f)) continue;
                    Type ft = f.FieldType;
                    object value = f.GetValue(c);
                    if (value != null) continue;
                    if (ft.IsArray && IsSceneRef(ft.GetElementType()))
                        f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && IsSceneRef(ft.GetGenericArguments()[0]))
                        f.SetValue(c, Activator.CreateInstance(ft));
                    else if (depth < MaxDepth && IsSceneRef(ft) && !ft.IsAbstract && ft != typeof(MonoBehaviour) && !NullChecked(f))
                        f.SetValue(c, Make(c, f.Name, ft, depth));
                }
            }
        }

        // A game class's field that the class compares with null (ldfld, ldnull or ldnull, ldarg.0, ldfld) may be left
        // unwired: it stays null. The stand-ins' own fields are wired as their kits' prefabs always are.
        static readonly Dictionary<FieldInfo, bool> _nullChecked = new Dictionary<FieldInfo, bool>();

        static bool NullChecked(FieldInfo f)
        {
            if (_nullChecked.TryGetValue(f, out bool found)) return found;
            if (f.DeclaringType.Assembly == typeof(Object).Assembly) return _nullChecked[f] = false;
            foreach (MethodBase m in f.DeclaringType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                byte[] il = m.GetMethodBody()?.GetILAsByteArray() ?? new byte[0];
                for (int i = 2; i + 5 < il.Length; i++)
                    if (il[i] == 0x7B && BitConverter.ToInt32(il, i + 1) == f.MetadataToken && (il[i + 5] == 0x14 || (il[i - 2] == 0x14 && il[i - 1] == 0x02))) return _nullChecked[f] = true;
            }
            return _nullChecked[f] = false;
        }

        // A child of that name already under the owner is the one the wiring meant; else a blank one.
        static object Make(Component owner, string name, Type type, int depth)
        {
            Transform existing = owner.transform.Find(name);
            if (existing != null)
            {
                if (type == typeof(GameObject)) return existing.gameObject;
                if (type == typeof(Transform)) return existing;
                return existing.gameObject.GetComponent(type) ?? existing.gameObject.AddComponent(type, depth + 1);
            }
            GameObject child = new GameObject(name, true);
            child._transform.SetParentRaw(owner.transform);
            object value = child;
            if (type == typeof(Transform)) value = child._transform;
            else if (type != typeof(GameObject)) value = child.AddComponent(type, depth + 1);
            if (owner._gameObject._inScene) child.Activate();
            return value;
        }
    }
}
