/*
 * Animates one card between three poses (turned right, facing forward, turned left) with
 * coroutines that lerp its local position and Euler angles, and it sends a detail notification
 * carrying its card id. Awake records the start position and a forward position 0.5 less on z. The
 * forward pose uses that forward position with zero rotation, and both side poses use the start
 * position with y at -20 or +20 degrees. Each public StartMoveTo method picks a coroutine from the
 * current state. Every coroutine writes the new state only when its lerp reaches 1, so a call made
 * mid-move still sees the old state.
 */
using Basic;
using Basic.Managers;
using PureMVC.Patterns;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class FlashCard : MonoBehaviour
{

    /// <summary>
    /// The numeric values are not read anywhere in this class. Only the coroutines change the
    /// state, and only when a move finishes.
    /// </summary>
    public enum cardState
    {
        faceRight = 1,
        faceForward = 2,
        faceLeft = 3,
    }


    public GameObject flashCardFx
    {
        get { return _layout.flashCardFx; }
    }

    private Layout_FlashCard _mLayout;

    /// <summary>
    /// _initRotation is the right-facing pose (Awake starts in faceRight and RightToForward lerps
    /// from it), _toRotation is the forward pose and _revertRotation is the left-facing pose.
    /// </summary>
    private Vector3 _initRotation = new Vector3(0, -20, 0);
    private Vector3 _toRotation = new Vector3(0, 0, 0);
    private Vector3 _revertRotation = new Vector3(0, 20, 0);
    float zOffset;
    private Vector3 _localPositionFrom;
    private Vector3 _localPositionTo;
    private cardState _cardState;
    private int _cardId = -1;
    /// <summary>
    /// Each frame adds speed * deltaTime to the lerp factor, so a move takes about 1/speed seconds:
    /// at 60 fps each frame adds about 0.083 and reaches 1 after roughly 12 frames.
    /// </summary>
    private float speed = 5;

    /// <summary>
    /// Looks up the layout on first use and caches it, so it still works when the flashCardFx
    /// property is read before Awake.
    /// </summary>
    private Layout_FlashCard _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_FlashCard>();
            }
            return _mLayout;
        }
    }


    public int cardId
    {
        get { return _cardId; }
        set { _cardId = value; }
    }


    /// <summary>
    /// The two positions are captured once here, so moving the card after Awake does not change
    /// where later animations start or end.
    /// </summary>
    private void Awake()
    {
        _cardState = cardState.faceRight;
        zOffset = 0.5f;
        _localPositionFrom = transform.localPosition;
        _localPositionTo = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z-zOffset);
    }

    //点击打开卡牌详情
    void _OnClickBtnCardShow(GameObject go)
    {
        // The mediator casts the body to int and opens the detail panel for this id; the id stays
        // -1 unless the cardId setter was called.
        Facade.Instance.SendNotification(LostQteNotes.SHOW_DETAIL_FLASH_CARD, _cardId);
    }


    #region 卡牌向前飞行


    /// <summary>
    /// Starting a coroutine on an inactive GameObject fails in Unity, hence the early return. A
    /// card already in faceForward matches no case and does not move.
    /// </summary>
    public void StartMoveToForward()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        switch (_cardState)
        {
            case cardState.faceRight:
                // The current state is passed in so the coroutine's loop condition can compare
                // against the state it started from.
                StartCoroutine(RightToForward(_cardState));
                break;
            case cardState.faceLeft:
                StartCoroutine(LeftToForward(_cardState));
                break;
        }
    }


    IEnumerator RightToForward(cardState cardState)
    {
        float _time = 0;

        // The loop ends once the state differs from the starting state; in practice that happens
        // through the state change inside the loop.
        while (_cardState == cardState)
        {
            // Vector3.Lerp clamps its factor to [0,1], so a last step that overshoots (for example
            // 0.96 + 0.083) still lands exactly on the target pose.
            _time += speed * Time.deltaTime;
            transform.localPosition = Vector3.Lerp(_localPositionFrom, _localPositionTo, _time);
            transform.localEulerAngles = Vector3.Lerp(_initRotation, _toRotation, _time);
            yield return null;
            // The check comes after the yield, so the final pose is shown for one frame before the
            // state changes to forward.
            if (_time >= 1)
            {
                // The type must be qualified because the parameter named cardState hides the enum
                // type inside this method.
                _cardState = FlashCard.cardState.faceForward;
                yield break;
            }
        }
    }

    IEnumerator LeftToForward(cardState cardState)
    {
        float _time = 0;

        while (_cardState == cardState)
        {
            _time += speed * Time.deltaTime;
            transform.localPosition = Vector3.Lerp(_localPositionFrom, _localPositionTo, _time);
            // Same path as RightToForward, but the rotation starts from the left pose (+20)
            // instead of the right pose (-20).
            transform.localEulerAngles = Vector3.Lerp(_revertRotation, _toRotation, _time);
            yield return null;
            if (_time >= 1)
            {
                _cardState = FlashCard.cardState.faceForward;
                yield break;
            }
        }
    }

    #endregion


    #region 卡牌向左飞行


    /// <summary>
    /// Stopping the coroutine by name before starting it means a repeated call restarts the move
    /// from a factor of 0 instead of running two copies of it. In faceLeft the call does nothing.
    /// </summary>
    public void StartMoveToLeft()
    {
        switch (_cardState)
        {
            case cardState.faceForward:
                StopCoroutine("ForwardToLeft");
                StartCoroutine("ForwardToLeft");
                break;
            case cardState.faceRight:
                StopCoroutine("RightToLeft");
                StartCoroutine("RightToLeft");
                break;
        }
    }

    IEnumerator ForwardToLeft()
    {
        float _time = 0;

        while (true)
        {
            _time += speed * Time.deltaTime;
            // The position runs from the forward point back to the start point while the rotation
            // goes from 0 to +20 on y.
            transform.localPosition = Vector3.Lerp(_localPositionTo, _localPositionFrom, _time);
            transform.localEulerAngles = Vector3.Lerp(_toRotation, _revertRotation, _time);
            yield return null;
            if (_time >= 1)
            {
                _cardState = cardState.faceLeft;
                yield break;
            }
        }
    }

    IEnumerator RightToLeft()
    {
        float _time = 0;

        while (true)
        {
            _time += speed * Time.deltaTime;
            // Only the rotation changes here, because both side poses share the start position.
            transform.localEulerAngles = Vector3.Lerp(_initRotation, _revertRotation, _time);
            yield return null;
            if (_time >= 1)
            {
                _cardState = cardState.faceLeft;
                yield break;
            }
        }
    }

    #endregion


    #region 卡牌向右飞行

    /// <summary>
    /// Mirror of StartMoveToLeft: it works from faceForward or faceLeft and does nothing in
    /// faceRight.
    /// </summary>
    public void StartMoveToRight()
    {
        switch (_cardState)
        {
            case cardState.faceForward:
                StopCoroutine("ForwardToRight");
                StartCoroutine("ForwardToRight");
                break;
            case cardState.faceLeft:
                StopCoroutine("LeftToRight");
                StartCoroutine("LeftToRight");
                break;
        }
    }

    IEnumerator ForwardToRight()
    {
        float _time = 0;

        while (true)
        {
            _time += speed * Time.deltaTime;
            // The position returns to the start point while the rotation goes from 0 back to -20
            // on y.
            transform.localPosition = Vector3.Lerp(_localPositionTo, _localPositionFrom, _time);
            transform.localEulerAngles = Vector3.Lerp(_toRotation, _initRotation, _time);
            yield return null;
            if (_time >= 1)
            {
                _cardState = cardState.faceRight;
                yield break;
            }
        }
    }

    IEnumerator LeftToRight()
    {
        float _time = 0;

        while (true)
        {
            _time += speed * Time.deltaTime;
            // Rotation only, from +20 to -20 on y; the position already equals the start point.
            transform.localEulerAngles = Vector3.Lerp(_revertRotation, _initRotation, _time);

            yield return null;
            if (_time >= 1)
            {
                _cardState = cardState.faceRight;
                yield break;
            }
        }
    }

    #endregion


}
