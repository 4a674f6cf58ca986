/*
 * Makes the object pulse by growing and shrinking its x and y scale between 1 and maxScale. Each
 * frame it changes by 0.01·speed and reverses at either limit; z is left unchanged. Example: speed
 * 2 and maxScale 1.2 take 10 frames each way.
 */
using UnityEngine;

public class NoticeScale : MonoBehaviour
{
    private Vector3 _noticeVector;
    private Layout_NoticeScale _mLayout;
    private Layout_NoticeScale _layout { get => _mLayout != null ? _mLayout : _mLayout = GetComponent<Layout_NoticeScale>(); }
    public int speed { get => _layout.speed; }
    public float maxScale { get => _layout.maxScale; }
    /// <summary>
    /// 是否递增
    /// </summary>
    bool isAdd;

    void OnEnable()
    {
        _noticeVector = Vector3.zero;
    }
    void Update()
    {
        _noticeVector = transform.localScale;
        // The direction flips only at a limit; between 1 and maxScale, the previous value of isAdd
        // is kept.
        if (_noticeVector.x >= maxScale)
        {
            isAdd = false;
        }
        else if (_noticeVector.x <= 1)
        {
            isAdd = true;
        }
        if (isAdd)
        {
            _noticeVector += 0.01f * speed * Vector3.up + 0.01f * speed * Vector3.right;
        }
        else
        {
            _noticeVector -= 0.01f * speed * Vector3.up + 0.01f * speed * Vector3.right;
        }
        transform.localScale = _noticeVector;
    }
}
