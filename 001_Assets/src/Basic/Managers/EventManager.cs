/*
 * Listeners are stored in a two-level table, owner then event name, each holding an ordered list.
 * The static methods forward to the lazily created instance, so both APIs see the same listeners.
 * A dispatch calls each listener of one owner and event in list order and passes the arguments to
 * fit the listener's delegate type. Empty lists and owner entries are dropped on removal, and Init
 * empties the whole table.
 */
using System;
using System.Collections.Generic;

namespace Basic.Managers
{
    // Listener that takes the arguments given to Dispatch/DispatchEvent.
    public delegate void EventCallback(params object[] args);

    // Events keyed by (owner object, event name), e.g. (PlayerManager.instance, "UPDATE_PLAYER").
    // The static API and the instance API share one table.
    public class EventManager
    {
        private class Listener
        {
            public Delegate handler;
            public bool once;
        }

        private static EventManager _instance;
        public static EventManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new EventManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Owner keys use the owner object's own equality, and the table keeps each owner
        /// referenced until its last listener is removed or Init runs.
        /// </summary>
        private readonly Dictionary<object, Dictionary<string, List<Listener>>> _table = new Dictionary<object, Dictionary<string, List<Listener>>>();

        public void Init()
        {
            _table.Clear();
        }

        // once: removed after its first call; first: called before the listeners added earlier.
        public void AddEventListener<T>(object owner, string evt, T handler, bool once = false, bool first = false) where T : Delegate
        {
            _Add(owner, evt, handler, once, first);
        }

        public void AddEventListener(object owner, string evt, EventCallback handler, bool once = false, bool first = false)
        {
            _Add(owner, evt, handler, once, first);
        }

        public void RemoveEventListener<T>(object owner, string evt, T handler) where T : Delegate
        {
            _Remove(owner, evt, handler);
        }

        public void RemoveEventListener(object owner, string evt, EventCallback handler)
        {
            _Remove(owner, evt, handler);
        }

        public void DispatchEvent(object owner, string evt, params object[] args)
        {
            Dictionary<string, List<Listener>> events;
            List<Listener> list;
            if (owner == null || !_table.TryGetValue(owner, out events) || !events.TryGetValue(evt, out list))
            {
                return;
            }
            // Walks a copy of the list, so handlers may add or remove listeners during the
            // dispatch; such changes show from the next dispatch, and a listener removed by an
            // earlier handler is still called this time.
            foreach (Listener it in list.ToArray())
            {
                // A once listener is removed before it runs, so a dispatch of the same event from
                // inside it does not call it again.
                if (it.once)
                {
                    list.Remove(it);
                }
                // A null argument array becomes an empty one, so _Invoke can always read its
                // length.
                _Invoke(it.handler, args ?? new object[0]);
            }
        }

        public static void AddListener<T>(object owner, string evt, T handler, bool once = false, bool first = false) where T : Delegate
        {
            instance._Add(owner, evt, handler, once, first);
        }

        public static void AddListener(object owner, string evt, EventCallback handler, bool once = false, bool first = false)
        {
            instance._Add(owner, evt, handler, once, first);
        }

        public static void RemoveListener<T>(object owner, string evt, T handler) where T : Delegate
        {
            instance._Remove(owner, evt, handler);
        }

        public static void RemoveListener(object owner, string evt, EventCallback handler)
        {
            instance._Remove(owner, evt, handler);
        }

        public static void Dispatch(object owner, string evt, params object[] args)
        {
            instance.DispatchEvent(owner, evt, args);
        }

        private void _Add(object owner, string evt, Delegate handler, bool once, bool first)
        {
            if (owner == null || handler == null)
            {
                return;
            }
            Dictionary<string, List<Listener>> events;
            if (!_table.TryGetValue(owner, out events))
            {
                events = new Dictionary<string, List<Listener>>();
                _table[owner] = events;
            }
            List<Listener> list;
            if (!events.TryGetValue(evt, out list))
            {
                list = new List<Listener>();
                events[evt] = list;
            }
            // A handler already listed, by delegate equality, is not added twice, and its first
            // and once flags stay as they were.
            if (list.Exists(it => it.handler.Equals(handler)))
            {
                return;
            }
            Listener listener = new Listener { handler = handler, once = once };
            // first puts the listener at the front, so among several listeners added with first,
            // the last one added runs first.
            if (first)
            {
                list.Insert(0, listener);
            }
            else
            {
                list.Add(listener);
            }
        }

        private void _Remove(object owner, string evt, Delegate handler)
        {
            Dictionary<string, List<Listener>> events;
            List<Listener> list;
            if (owner == null || handler == null || !_table.TryGetValue(owner, out events) || !events.TryGetValue(evt, out list))
            {
                return;
            }
            // Removal goes by delegate equality, so the same delegate passed to add must be passed
            // here.
            list.RemoveAll(it => it.handler.Equals(handler));
            if (list.Count == 0)
            {
                events.Remove(evt);
                if (events.Count == 0)
                {
                    _table.Remove(owner);
                }
            }
        }

        private static void _Invoke(Delegate handler, object[] args)
        {
            // Action handlers ignore the arguments, and EventCallback handlers get the whole
            // array.
            Action action = handler as Action;
            if (action != null)
            {
                action();
                return;
            }
            EventCallback callback = handler as EventCallback;
            if (callback != null)
            {
                callback(args);
                return;
            }
            // other delegate types get as many arguments as they take
            object[] taken = new object[handler.Method.GetParameters().Length];
            // Missing arguments stay null and extra ones are dropped: args [1, "x", "y"] to a
            // two-parameter handler gives [1, "x"], and [1] gives [1, null].
            Array.Copy(args, taken, Math.Min(args.Length, taken.Length));
            handler.DynamicInvoke(taken);
        }
    }
}
