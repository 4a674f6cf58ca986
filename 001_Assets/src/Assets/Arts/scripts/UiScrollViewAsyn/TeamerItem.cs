/*
 * Shows one hero picked for the team as a HeroPhoto portrait, and clicking it removes that hero
 * from the team through FormationProxy.QuitTeam. MoveTo animates the item to a target over
 * moveTime seconds, in local or world space. It can also fade every child widget and hand the
 * object back to Pool before running the callback. The click listener is added in Awake and
 * removed in OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;

[RequireComponent(typeof(HeroPhoto))]
public class TeamerItem : MonoBehaviour
{

    private Layout_TeamerItem _mLayout;

    private HeroData _hero;



    private Layout_TeamerItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_TeamerItem>();
            }
            return _mLayout;
        }
    }

    public float moveTime
    {
        get { return _layout.moveTime; }
    }

    public HeroData hero
    {
        get { return _hero; }
    }

    public FormationProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(FormationProxy.NAME) as FormationProxy; }
    }



    void Awake()
    {
        Pool.GetComponent<UIEventListener>(this).onClick += _OnClickTeamerItem;
    }

    void _OnClickTeamerItem(GameObject go)
    {
        proxy.QuitTeam(_hero);
    }

    public void UpdateContent(HeroData hero)
    {
        // Reassigning the same hero reference skips the portrait redraw.
        if (_hero != hero)
        {
            _hero = hero;
            GetComponent<HeroPhoto>().UpdateContent(_hero);
        }
    }

    /// <summary>
    ///  移动
    /// </summary>
    public void MoveTo(Vector3 to, bool fadeOut, Action callback,bool isWorldPosMove = false)
    {
        StartCoroutine(_Move(to, fadeOut, callback,isWorldPosMove));
    }

    /// <summary>
    /// Moves linearly from the starting position. With moveTime 0.5, a frame at 0.25 seconds puts
    /// the item halfway and, when fading, at alpha 0.5. Vector3.Lerp clamps its factor, so an
    /// overshooting last frame lands exactly on the target. If moveTime is 0 or less the loop never
    /// runs.
    /// </summary>
    IEnumerator _Move(Vector3 to, bool fadeOut, Action callBack,bool isWorldPosMove)
    {
        Vector3 from = Vector3.zero;
        if (isWorldPosMove)
        {
            from = transform.position;
        }
        else
        {
            from = transform.localPosition;
        }
        float time = 0;
        while (time < moveTime)
        {
            yield return null;
            time += Time.deltaTime;
            if (isWorldPosMove)
            {
                transform.position = Vector3.Lerp(from, to, time / (moveTime));
            }
            else
            {
                transform.localPosition = Vector3.Lerp(from, to, time / (moveTime));
            }
            if (fadeOut)
            {
                float alpha = Mathf.Lerp(1, 0, time / moveTime);
                // Child widgets are fetched again on every frame of the fade.
                UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
                foreach (UIWidget w in widgets)
                {
                    w.alpha = alpha;
                }
            }
        }
        // When fading, the object is recycled before the callback is invoked.
        if (fadeOut)
        {
            Pool.Recycle(gameObject);
        }
        if (callBack != null)
        {
            callBack();
        }
    }

    void OnDestroy()
    {
        // Mirrors the subscription made in Awake.
        Pool.GetComponent<UIEventListener>(this).onClick -= _OnClickTeamerItem;
        _hero = null;
    }
}
