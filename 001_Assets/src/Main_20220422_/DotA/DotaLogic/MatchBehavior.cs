using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Base of the match's logic components. The match runs headless and can run synchronously (quick mode),
// so the components keep their own coroutines, ticked by MatchManager through Update.
public abstract class MatchBehavior
{
    // A running coroutine: a stack of nested enumerators, and the routine it waits for.
    public class Routine
    {
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal Routine waitFor;
        internal Routine waiter;
        internal MatchBehavior owner;
        internal int tick = -1;
        public bool isDone;
    }

    private MatchObject _matchObject;
    protected bool _isAlive = true;
    private bool _enabled = true;
    private bool _started;
    private bool _destroyed;
    private List<Routine> _routines = new List<Routine>();

    // The match's tick, advanced by Match each update; a routine steps at most once a tick.
    protected static int _tick;

    // While an object's logic is being built, its components wake only once all of them are there, as in Unity.
    private static List<MatchBehavior> _sleeping;

    public MatchObject matchObject
    {
        get { return _matchObject; }
    }

    public GameObject gameObject
    {
        get { return _matchObject != null ? _matchObject.gameObject : null; }
    }

    public string name
    {
        get { return gameObject != null ? gameObject.name : GetType().Name; }
    }

    public bool isAlive
    {
        get { return _isAlive; }
    }

    public bool enabled
    {
        get { return _enabled; }
        set { _enabled = value; }
    }

    public void Init(MatchObject mo)
    {
        _matchObject = mo;
        if (_sleeping != null)
        {
            _sleeping.Add(this);
        }
        else
        {
            _Awake();
        }
    }

    public static void BeginBuild()
    {
        _sleeping = new List<MatchBehavior>();
    }

    // Wakes the components added since BeginBuild, in the order they were added.
    public static void EndBuild()
    {
        List<MatchBehavior> sleeping = _sleeping;
        _sleeping = null;
        sleeping.ForEach(b => b._Awake());
    }

    // One tick: Start before the first update while enabled, then the update, then the coroutines.
    public void Update()
    {
        if (!_isAlive)
        {
            return;
        }
        if (_enabled)
        {
            if (!_started)
            {
                _started = true;
                _Start();
            }
            if (_isAlive && _enabled)
            {
                _OnUpdate();
            }
        }
        List<Routine> routines = new List<Routine>(_routines);
        foreach (Routine r in routines)
        {
            if (!_isAlive)
            {
                break;
            }
            if (!r.isDone && r.waitFor == null && r.tick != _tick)
            {
                _Step(r);
            }
        }
        _routines.RemoveAll(r => r.isDone);
    }

    // Runs the routine at once up to its first yield, as Unity does.
    public Routine StartCoroutine(IEnumerator routine)
    {
        Routine r = new Routine();
        r.owner = this;
        if (routine == null || !_isAlive)
        {
            r.isDone = true;
            return r;
        }
        r.stack.Push(routine);
        _routines.Add(r);
        _Step(r);
        return r;
    }

    public void StopAllCoroutines()
    {
        foreach (Routine r in _routines)
        {
            r.isDone = true;
        }
        _routines.Clear();
    }

    private static void _Step(Routine r)
    {
        r.tick = _tick;
        while (!r.isDone)
        {
            if (!r.owner._isAlive || r.stack.Count == 0)
            {
                _Finish(r);
                return;
            }
            IEnumerator top = r.stack.Peek();
            bool more = top.MoveNext();
            // the routine may have destroyed its owner, which finished it
            if (r.isDone)
            {
                return;
            }
            if (!more)
            {
                r.stack.Pop();
                continue;
            }
            object current = top.Current;
            Routine nested = current as Routine;
            if (nested != null)
            {
                if (nested.isDone)
                {
                    continue;
                }
                r.waitFor = nested;
                nested.waiter = r;
                return;
            }
            IEnumerator inner = current as IEnumerator;
            if (inner != null)
            {
                r.stack.Push(inner);
                continue;
            }
            return;
        }
    }

    // A finished routine wakes the routine waiting for it in the same tick.
    private static void _Finish(Routine r)
    {
        r.isDone = true;
        r.stack.Clear();
        Routine waiter = r.waiter;
        r.waiter = null;
        if (waiter != null && waiter.waitFor == r)
        {
            waiter.waitFor = null;
            if (!waiter.isDone)
            {
                _Step(waiter);
            }
        }
    }

    public T GetComponent<T>() where T : MatchBehavior
    {
        return _matchObject.GetComponent<T>();
    }

    public List<T> GetComponents<T>() where T : MatchBehavior
    {
        return _matchObject.GetComponents<T>();
    }

    public List<T> GetComponentsInChildren<T>() where T : MatchBehavior
    {
        return _matchObject.GetComponentsInChildren<T>();
    }

    // Marks the component dead; MatchObject.Clean removes it at the end of the tick.
    public static void Destroy(MatchBehavior behavior)
    {
        if (behavior != null)
        {
            behavior._Kill();
        }
    }

    // Marks the object, its components and its children dead.
    public static void Destroy(MatchObject mo)
    {
        if (mo == null)
        {
            return;
        }
        mo.isAlive = false;
        mo.GetComponents<MatchBehavior>().ForEach(b => b._Kill());
        mo.children.ForEach(c => Destroy(c));
    }

    private void _Kill()
    {
        _isAlive = false;
        List<Routine> routines = new List<Routine>(_routines);
        _routines.Clear();
        routines.ForEach(r => _Finish(r));
    }

    // Called when the component is removed from its object.
    public void Destroy()
    {
        if (_destroyed)
        {
            return;
        }
        _destroyed = true;
        _Kill();
        _Destroy();
    }

    protected virtual void _Awake()
    {
    }

    protected virtual void _Start()
    {
    }

    protected virtual void _OnUpdate()
    {
    }

    protected virtual void _Destroy()
    {
    }
}
