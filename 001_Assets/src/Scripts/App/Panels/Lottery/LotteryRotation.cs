/*
 * Flies a UI object from a start point to its placed position with a spin and a grow-in. Init
 * takes the current local position as the goal, jumps to the start point at zero scale and derives
 * a constant acceleration. After the delay, Update moves the object along a straight line each
 * frame until the distance is covered or the time runs out. It then snaps to the goal and disables
 * itself.
 */
using UnityEngine;

public class LotteryRotation:MonoBehaviour
{
    private Layout_LotteryRotation _mLayout;
    private Layout_LotteryRotation _layout { get{ if(_mLayout == null){ _mLayout = GetComponent<Layout_LotteryRotation>(); } return _mLayout; }}

	private Transform _transform;
    /// <summary>
    /// 旋转最大时间
    /// </summary>
	public float fMaxRotationTime;
    /// <summary>
    /// 匀速移动速度
    /// </summary>
	public float moveSpeed;
	// 加速度
	private float _fAddSpeed;
	// 移动方向
	private Vector3 _vec3Direction;
	// 移动距离
	private Vector3 _vec3Len;
	// 计时
	private float _fRotationTime;
	// 起始位置
	private Vector3 _vec3BoxPosition;
	// 终点
	private Vector3 _vec3EndPosition;

    private float _fDelayTime;
    
    void Awake()
    {
        fMaxRotationTime = 0.5f;
        _fRotationTime = fMaxRotationTime;
        _transform = transform;
        _vec3EndPosition = _transform.localPosition;
    }


	/// <summary>
	/// Acceleration is 2(d - v*t)/t², so with d 100, moveSpeed 100 and t 0.5 it is 400, covering
	/// exactly d in t; call after Awake, which caches _transform.
	/// </summary>
	public void Init(Vector3 pos,float delayTime)
	{
        _vec3BoxPosition = pos;
        _vec3EndPosition = _transform.localPosition;
		// 开始隐藏
		_transform.localPosition = pos;
		_vec3Len = _vec3EndPosition - _vec3BoxPosition;
		//  确保删除的后 a = 0 不会出错
		if(_vec3Len.sqrMagnitude <= 0)
		{
			_vec3Len = Vector3.one*0.01f;
		}
		_vec3Direction = _vec3Len.normalized;
		// 延迟时间
		_fDelayTime = delayTime;

        _transform.localScale = Vector3.zero;

		_fAddSpeed = 2*( _vec3Len.magnitude-moveSpeed*fMaxRotationTime )/ (fMaxRotationTime * fMaxRotationTime);
	}

    void Update () 
	{
        if(_fDelayTime > 0)
        {
            _fDelayTime -= Time.deltaTime;
            return;
        }
        
		if(_fRotationTime>0)
		{            
			// Spins 30 degrees per frame regardless of frame time.
			_transform.Rotate(Vector3.forward * 30);
			float dis = Time.deltaTime;
			
			//根据时间算出位移
			_transform.localPosition += _vec3Direction*(moveSpeed*dis + _fAddSpeed*dis*dis/2);
			//时间过去,减少下次要移动的时间
			_fRotationTime -= dis;
			// 增加速度
			moveSpeed += _fAddSpeed * dis;

            // Scale follows the squared fraction of distance covered plus 0.2, capped at 1;
            // halfway gives 0.25 + 0.2 = 0.45.
            var vec = _transform.localPosition - _vec3BoxPosition;
            var sca = Mathf.Min(1,vec.sqrMagnitude / _vec3Len.sqrMagnitude + 0.2f);
                _transform.localScale = new Vector3(sca, sca, sca);

            //当时间完了的时候移动到指定位置,  判断是否超过了0,超过了证明存在误差,此时直接到达指定地点,并停止旋转
            if((_transform.localPosition - _vec3BoxPosition).sqrMagnitude >= _vec3Len.sqrMagnitude || _fRotationTime < 0f)
            {
                // 不准模拟误差
               _fRotationTime = 0f;

               Quaternion rotation = new Quaternion();
               rotation.eulerAngles = Vector3.zero;

               _transform.localPosition = _vec3EndPosition;
               _transform.localScale = Vector3.one;
               // 180度 达到 0度效果
               _transform.rotation = Quaternion.Slerp(_transform.rotation,rotation,1000);

               // Stops Update; another flight needs the component enabled again.
               this.enabled = false;
            }
		}
	}
}
