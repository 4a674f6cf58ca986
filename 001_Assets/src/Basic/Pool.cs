using System.Collections.Generic;
using UnityEngine;

// Instances of prefabs by name, reused: Recycle deactivates an instance and keeps it for the next Get (a panel goes).
// A prefab that Resources doesn't have is a blank GameObject of that name.
public static class Pool
{
    /// <summary>
    /// Keyed by name, or by "bundle/name" when a bundle is given. Blank prefabs are cached too, so
    /// a missing name is made only once.
    /// </summary>
    private static readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
    /// <summary>
    /// Recycled, inactive instances per name. An entry can turn null when Unity destroys it, and
    /// _Take skips those.
    /// </summary>
    private static readonly Dictionary<string, Stack<GameObject>> _free = new Dictionary<string, Stack<GameObject>>();
    /// <summary>
    /// Every instance the Pool made, with its name. Recycle destroys anything that is not here.
    /// </summary>
    private static readonly Dictionary<GameObject, string> _names = new Dictionary<GameObject, string>();
    private static Transform _root;

    public static GameObject Get(string name)
    {
        return Get(name, null, null);
    }

    public static GameObject Get(string name, Transform parent)
    {
        return Get(name, parent, null);
    }

    public static GameObject Get(string name, string bundle)
    {
        return Get(name, null, bundle);
    }

    public static GameObject Get(string name, Transform parent, string bundle)
    {
        return _Place(_Take(name, bundle), parent, Vector3.zero, Quaternion.identity, Vector3.one);
    }

    public static GameObject Get(string name, Vector3 position, Quaternion rotation)
    {
        return Get(name, null, position, rotation);
    }

    public static GameObject Get(string name, Transform parent, Vector3 position, Quaternion rotation)
    {
        return Get(name, parent, position, rotation, Vector3.one);
    }

    // position, rotation and scale are local to parent (world ones when there is none)
    public static GameObject Get(string name, Transform parent, Vector3 position, Quaternion rotation, Vector3 scale)
    {
        // This overload always loads from Resources, because the bundle is null.
        return _Place(_Take(name, null), parent, position, rotation, scale);
    }

    public static GameObject Get(GameObject original)
    {
        return Get(original, original.transform.position, original.transform.rotation);
    }

    public static GameObject Get(GameObject original, Vector3 position, Quaternion rotation)
    {
        // It is made under the inactive root so nothing in it wakes before _Place sets it up.
        GameObject go = Object.Instantiate<GameObject>(original, _Root());
        go.name = original.name;
        // It is registered so that Recycle keeps it, and a later Get by the original's name can
        // reuse it.
        _names[go] = original.name;
        return _Place(go, null, position, rotation, original.transform.localScale);
    }

    public static GameObject GetPrefab(string name)
    {
        return _GetPrefab(name, null);
    }

    public static GameObject GetUI(string name)
    {
        return _GetUI<Transform>(name, Scene.Instance.uiLayer2D, false).gameObject;
    }

    public static T GetUI<T>(string name) where T : Component
    {
        return _GetUI<T>(name, Scene.Instance.uiLayer2D, false);
    }

    // isNew: always a fresh instance, even when one of that name is open already.
    public static T GetUI<T>(string name, bool isNew) where T : Component
    {
        return _GetUI<T>(name, Scene.Instance.uiLayer2D, isNew);
    }

    public static T GetUI<T>(string name, Transform parent) where T : Component
    {
        return _GetUI<T>(name, parent, false);
    }

    public static T GetComponent<T>(GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        if (component == null)
        {
            component = go.AddComponent<T>();
        }
        return component;
    }

    public static T GetComponent<T>(Component component) where T : Component
    {
        return GetComponent<T>(component.gameObject);
    }

    // An object that is already put away (recycled, or inside a recycled one) stays as it is;
    // one that the Pool didn't make is destroyed.
    public static void Recycle(GameObject go)
    {
        // IsChildOf is true for the root itself and anything under it. Recycling the same object
        // twice therefore never pushes it twice.
        if (go == null || go.transform.IsChildOf(_Root()))
        {
            return;
        }
        string name;
        if (!_names.TryGetValue(go, out name))
        {
            Object.Destroy(go);
            return;
        }
        go.SetActive(false);
        // It is parked under the root before the panel check, so even a panel leaves the scene at
        // once. Destroy only takes effect at the end of the frame.
        go.transform.parent = _Root();
        // a closed panel goes, as a destroyed one does in Unity: its next opening is a new one
        if (go.GetComponent<Panel>() != null)
        {
            _names.Remove(go);
            Object.Destroy(go);
            return;
        }

        Stack<GameObject> free;
        if (!_free.TryGetValue(name, out free))
        {
            free = new Stack<GameObject>();
            _free[name] = free;
        }
        free.Push(go);
    }

    private static T _GetUI<T>(string name, Transform parent, bool isNew) where T : Component
    {
        // This reuses an open instance under the same parent. Recycled ones sit inactive under the
        // root, so they never match.
        GameObject go = isNew ? null : _FindOpen(name, parent);
        if (go != null)
        {
            return GetComponent<T>(go);
        }
        go = _Take(name, null);
        // The component is added while the object is inactive, so its Awake and OnEnable run when
        // _Place activates it.
        T component = GetComponent<T>(go);
        _Place(go, parent, Vector3.zero, Quaternion.identity, Vector3.one);
        return component;
    }

    private static GameObject _FindOpen(string name, Transform parent)
    {
        foreach (KeyValuePair<GameObject, string> it in _names)
        {
            // The null check skips instances that were destroyed elsewhere.
            if (it.Value == name && it.Key != null && it.Key.activeSelf && it.Key.transform.parent == parent)
            {
                return it.Key;
            }
        }
        return null;
    }

    // An inactive instance: a recycled one, or a new one.
    private static GameObject _Take(string name, string bundle)
    {
        Stack<GameObject> free;
        if (_free.TryGetValue(name, out free))
        {
            // Destroyed entries are popped and dropped until a live one turns up. An empty stack
            // falls through to a new instance.
            while (free.Count > 0)
            {
                GameObject pooled = free.Pop();
                if (pooled != null)
                {
                    return pooled;
                }
            }
        }
        GameObject go = Object.Instantiate<GameObject>(_GetPrefab(name, bundle), _Root());
        go.SetActive(false);
        go.name = name;
        _names[go] = name;
        return go;
    }

    // Sets the instance in place, then activates it (its components' Awake/OnEnable run there).
    private static GameObject _Place(GameObject go, Transform parent, Vector3 position, Quaternion rotation, Vector3 scale)
    {
        // The object is deactivated first, so moving it under an active parent doesn't wake it
        // before the transform is set.
        go.SetActive(false);
        // A null parent puts it at the scene's top level, where local values are world values.
        go.transform.parent = parent;
        go.transform.localPosition = position;
        go.transform.localRotation = rotation;
        go.transform.localScale = scale;
        go.SetActive(true);
        return go;
    }

    private static GameObject _GetPrefab(string name, string bundle)
    {
        // A bundle's prefab and a Resources prefab of the same name are cached apart, as "ui/Bag"
        // and "Bag".
        string key = bundle == null ? name : bundle + "/" + name;
        GameObject prefab;
        // A cached prefab that has been destroyed compares equal to null and is loaded again.
        if (_prefabs.TryGetValue(key, out prefab) && prefab != null)
        {
            return prefab;
        }
        prefab = bundle == null ? Resourcer.Get<GameObject>(name) : Resourcer.Get<GameObject>(bundle, name);
        if (prefab == null)
        {
            prefab = new GameObject(name);
            // The blank is kept inactive under the root so it never shows. Its instances are empty
            // objects named after it.
            prefab.SetActive(false);
            prefab.transform.parent = _Root();
        }
        _prefabs[key] = prefab;
        return prefab;
    }

    // Holds the recycled instances and the blank prefabs, out of the scene's way.
    private static Transform _Root()
    {
        if (_root == null)
        {
            GameObject root = new GameObject("Pool");
            // Everything parked under an inactive root is inactive in the hierarchy, whatever its
            // own flag.
            root.SetActive(false);
            // The root survives scene loads, so pooled instances and cached blanks outlive the
            // scene that made them.
            Object.DontDestroyOnLoad(root);
            _root = root.transform;
        }
        return _root;
    }
}
