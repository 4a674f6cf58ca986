using UnityEngine;

// The camera of the QTE: it shows while the battle runs and moves along one of the scene's QTE camera points.
public class DotaQteCameraControl : MonoBehaviour
{
    private static DotaQteCameraControl _instance;
    public static DotaQteCameraControl instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("DotaQteCamera");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<DotaQteCameraControl>();
            }
            return _instance;
        }
    }

    // 模拟器下测试用的QTE
    public int iTestQteId;

    private Transform _qteTransform;

    // 这次QTE用哪个镜头点
    public int randomIndex
    {
        get { return Random.Range(0, _qteTransform == null ? 1 : Mathf.Max(1, _qteTransform.childCount)); }
    }

    public void SetQteTransform(Transform qteTransform)
    {
        _qteTransform = qteTransform;
    }
}
