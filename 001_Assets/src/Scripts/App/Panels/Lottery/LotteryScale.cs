/*
 * Pulses an object's scale from vec3StartScale to vec3EndScale and back, iScaleTimes times after
 * fDelayTime, then sets vec3FinalLocalScale; it is started from Start when the layout asks for it,
 * or from Init.
 */
using UnityEngine;
using System.Collections;

public class LotteryScale :MonoBehaviour
{
    private Layout_LotteryScale _mLayout;
    private Layout_LotteryScale _layout { get{ if(_mLayout == null){ _mLayout = GetComponent<Layout_LotteryScale>(); } return _mLayout; }}
    public float fTime{ get{ return _layout.fTime; } }
    public bool bScaleOnStart{ get{ return _layout.bScaleOnStart; } }
    public Vector3 vec3StartScale{ get{ return _layout.vec3StartScale; } }
    public Vector3 vec3EndScale{ get{ return _layout.vec3EndScale; } }
    public Vector3 vec3FinalLocalScale{ get{ return _layout.vec3FinalLocalScale; } }

    private Transform _mTransform;
    public int iScaleTimes;

    public float fDelayTime;

	void Start () 
	{
        _mTransform = gameObject.transform;
        if(bScaleOnStart)
		    StartCoroutine("_StartScale");
    }

    public void Init(int scaleTimes, float delayTime = 0f)
    {
        iScaleTimes = scaleTimes;
        fDelayTime = delayTime;
        StartCoroutine("_StartScale");
    }

    /// <summary>
    /// Each pulse lasts fTime: the first half lerps from start to end and the second half from end
    /// back to start, so with fTime 1 the scale is midway again at 0.75 s. With iScaleTimes at 0,
    /// the final scale is set right after the delay.
    /// </summary>
    System.Collections.IEnumerator _StartScale()
    {
        yield return new WaitForSeconds(fDelayTime);
        // half 的时间
        float halfTime = fTime/2f;
        while(iScaleTimes > 0)
        {
            float tempTime = 0;
            while(true)
            {
                if(tempTime < halfTime)
                {
                    _mTransform.localScale = vec3StartScale + (vec3EndScale - vec3StartScale) * (tempTime / halfTime);
                    tempTime += Time.deltaTime;
                    if(tempTime >= halfTime)
                        _mTransform.localScale =  vec3EndScale;
                }
                else
                {
                    _mTransform.localScale = vec3EndScale - (vec3EndScale - vec3StartScale) * (tempTime / halfTime - 1);
                    tempTime += Time.deltaTime;
                }

                if(tempTime > fTime)
                {
                    break;
                }
                else
                    yield return null;
            }
            // The count is used up as pulses run, so it reads 0 once the coroutine finishes.
            iScaleTimes--;
        }
        
        _mTransform.localScale = vec3FinalLocalScale;
    }


    
}
