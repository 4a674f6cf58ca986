/*
 * Each frame, the socket manager's Update runs first and then every registered tick object;
 * delayed actions run as coroutines on this component. The tick list is static, so objects can
 * register before the Engine wakes. The list is emptied when the registered Engine is destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Basic.Interfaces;
using Basic.Managers;
using Helper.Config;
using UnityEngine;

// The framework's per-frame driver: pumps the network, ticks the tick objects, runs delayed calls.
public class Engine : MonoBehaviour
{
    private static Engine _instance;
    public static Engine Instance
    {
        get
        {
            return _instance;
        }
    }

    public static bool isQuitting;

    private static readonly List<ITickObject> _tickObjects = new List<ITickObject>();

    public IVersionManager versionManager;
    public BundleManager bundleManger = new BundleManager();
    // The app's version changed since the last run, so cached files are stale.
    public bool isNewVersion;

    /// <summary>
    /// A tick object already in the list is not added again, so it is updated at most once a frame.
    /// </summary>
    public static void AddTickObject(ITickObject tickObject)
    {
        if (!_tickObjects.Contains(tickObject))
        {
            _tickObjects.Add(tickObject);
        }
    }

    public static void RemoveTickObject(ITickObject tickObject)
    {
        _tickObjects.Remove(tickObject);
    }

    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        SocketManager.instance.Update();

        // Walks a copy and checks membership again, so an object removed by an earlier tick this
        // frame is skipped, and one added this frame is first updated next frame.
        foreach (ITickObject tickObject in _tickObjects.ToArray())
        {
            if (_tickObjects.Contains(tickObject))
            {
                tickObject.Update();
            }
        }
    }

    void OnApplicationQuit()
    {
        isQuitting = true;
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
            _tickObjects.Clear();
        }
    }

    /// <summary>
    /// WaitForSeconds counts scaled game time, and the coroutine belongs to this component, so it
    /// stops if the Engine object is destroyed or deactivated.
    /// </summary>
    public void DoAfter(float seconds, Action action)
    {
        StartCoroutine(_DoAfter(seconds, action));
    }

    private IEnumerator _DoAfter(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }
}
