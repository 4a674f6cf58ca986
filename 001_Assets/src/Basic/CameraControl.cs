/*
 * Moves the camera object to the position and rotation stored for a camera type and switches that
 * set-up's objects on and off. The set-ups live on a Layout_CameraControl component on the same
 * object, which is fetched, or added if missing, on each access.
 */
using System.Collections.Generic;
using UnityEngine;

// The main camera's set-ups (town, battle...): Change moves the camera to the set-up of a type and shows its objects.
public class CameraControl : MonoBehaviour
{
    private static CameraControl _instance;
    public static CameraControl instance
    {
        get
        {
            // With no instance awake yet, first access creates one on a new object that survives
            // scene loads.
            if (_instance == null)
            {
                GameObject go = new GameObject("CameraControl");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<CameraControl>();
            }
            return _instance;
        }
    }

    public CameraData.Type currentType;

    private Layout_CameraControl _layout
    {
        get
        {
            Layout_CameraControl layout = GetComponent<Layout_CameraControl>();
            return layout != null ? layout : gameObject.AddComponent<Layout_CameraControl>();
        }
    }

    public List<CameraData> cameraData
    {
        get
        {
            if (_layout.cameraData == null)
            {
                _layout.cameraData = new List<CameraData>();
            }
            return _layout.cameraData;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    public void Change(CameraData.Type type)
    {
        // currentType changes even when no set-up matches, and the camera then stays where it is;
        // Find takes the first entry of the type.
        currentType = type;
        CameraData data = cameraData.Find(d => d.type == type);
        if (data == null)
        {
            return;
        }
        transform.position = data.position;
        transform.eulerAngles = data.rotation;
        if (data.activeObjects != null)
        {
            // Active objects are switched on before inactive ones are switched off, so an object
            // in both lists ends up off.
            data.activeObjects.ForEach(o => o.SetActive(true));
        }
        if (data.inactiveObjects != null)
        {
            data.inactiveObjects.ForEach(o => o.SetActive(false));
        }
    }
}
