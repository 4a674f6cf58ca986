/*
 * Swings the object back and forth around _initPos. Every frame _degree grows by one and the
 * object moves sin·width along x and −sin·height along y, on a diagonal line. ResetPostion takes
 * the current position as the new centre on the next Update.
 */
using UnityEngine;

public class NoticeMove : MonoBehaviour {
    private Layout_NoticeMove _mLayout;
    private Layout_NoticeMove _layout { get => _mLayout != null ? _mLayout : _mLayout = GetComponent<Layout_NoticeMove>(); }
    public int speed { get => _layout.speed; }
    public int height { get => _layout.height; }
    public int width { get => _layout.width; }
    private int _degree;
    private Vector3 _initPos;
    private bool _shouldReset;
    public Vector3 initPos { set => _initPos = value;}
    public void ResetPostion()
    {
        _shouldReset = true;
    }
    void Update () {
        if (_shouldReset)
        {
            _initPos = transform.localPosition;
            _shouldReset = false;
        }
        _degree++;
        // Example: speed 3 and _degree 30 give 90°, so sin is 1 and, with width 20 and height 10,
        // the position is (x+20, y−10). z is always 0.
        transform.localPosition = new Vector3(_initPos.x + Mathf.Sin(_degree * speed * Mathf.Deg2Rad) * width, _initPos.y - Mathf.Sin(_degree * speed * Mathf.Deg2Rad) * height, 0);
    }
	
}
