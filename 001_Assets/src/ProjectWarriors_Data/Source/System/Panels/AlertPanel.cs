/*
 * A pooled reward popup that shows a message and a grid of item/count pairs, and grows taller to
 * fit them. Awake records the layout's original heights and positions once. Each SetAlertInfo
 * overload converts its items to goodsId/num pairs, stores the optional callbacks and calls
 * _ArrangeItems. _ArrangeItems rebuilds the grid and stretches the backgrounds from those recorded
 * baselines. Pressing OK runs the OK callback, plays a sound and closes the panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PureMVC.Patterns;

public class AlertPanel : Panel {
	/// <summary>
	/// Both callbacks are replaced on every SetAlertInfo call; when a callback is null, the button
	/// only plays its sound and closes.
	/// </summary>
	private System.Action _okHandler;
	private System.Action _cancelHandler;
	private Layout_AlertPanel _mLayout;
    
    //记录初始高度
    private int _oldMidBackgroundHeight;
    private int _oldBackgroundSpriteHeight;
    private Vector3 _oldMidGameObjectVector3;
    private Vector3 _oldUpperGameObjectVector3;
    private Vector3 _oldLowerGameObjectVector3;

    /// <summary>
    /// The content position as it was at Awake, used whenever there are two or more items.
    /// </summary>
    private Vector3 _defaultContentMiddlePosition;

    private Layout_AlertPanel _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_AlertPanel>();
            }
            return _mLayout;
        }
    }

    public PhalanxTeam content {
        get { return _layout.content; }
    }

    public UIButton OkBtn {
        get { return _layout.OkBtn; }
    }

    public UILabel showingMessage {
        get { return _layout.showingMessage; }
    }

    public UISprite backgroundSprite {
        get { return _layout.backgroundSprite; }
    }

    public UISprite borderSprite {
        get { return _layout.borderSprite; }
    }

    public UISprite midBackgroundSprite {
        get { return _layout.midBackgroundSprite; }
    }

    public Vector3 contentMiddlePosition {
        get { return _layout.contentMiddlePosition; }
    }

    public GameObject goUpper {
        get { return _layout.goUpper; }
    }

    public GameObject goMiddle {
        get { return _layout.goMiddle; }
    }

    public GameObject goLower {
        get { return _layout.goLower; }
    }


    /// <summary>
    /// The baselines must be captured before any resize, because each resize adds to them rather
    /// than to the current sizes. Reusing the panel therefore does not make it grow cumulatively.
    /// </summary>
    protected void Awake() {
        base.Awake();
        _initPosition();
    }


    protected override void _Init() {

        // The same method is removed in _Dispose.
        Pool.GetComponent<UIEventListener>(OkBtn).onClick += _OnClickOkBtn;
    }

    #region public方法
    /// <summary>
    /// 没有确定标题和取消按钮的弹窗初始化
    /// </summary>
    /// <param name="alertMessage">Alert message.</param>
    /// <param name="itemList">Item list.</param>
    /// <param name="okHandler">Ok handler.</param>
    /// <param name="cancelHandler">Cancel handler.</param>
    public void SetAlertInfo(string alertMessage, List<KeyValuePair<int, int>> itemList, System.Action okHandler = null, System.Action cancelHandler = null) {
        _okHandler = okHandler;
        _cancelHandler = cancelHandler;
        showingMessage.text = alertMessage;
        _ArrangeItems(itemList);
    }

    /// <summary>
    /// 没有确定标题和取消按钮的弹窗初始化
    /// </summary>
    /// <param name="alertMessage">Alert message.</param>
    /// <param name="itemList">Item list.</param>
    /// <param name="okHandler">Ok handler.</param>
    /// <param name="cancelHandler">Cancel handler.</param>
	public void SetAlertInfo(string alertMessage, List<GoodsSpec> itemList, System.Action okHandler = null, System.Action cancelHandler = null) {
		// Both GoodsSpec overloads end in the array conversion, so they share one goodsId/num
		// mapping.
		SetAlertInfo(alertMessage,itemList.ToArray(),okHandler,cancelHandler);
	}

	public void SetAlertInfo(string alertMessage, GoodsSpec[] itemList, System.Action okHandler = null, System.Action cancelHandler = null) {
		SetAlertInfo(alertMessage, _ConvertGoodsSpec(itemList), okHandler, cancelHandler);
	}

	KeyValuePair<int, int> _ConvertGoodsSpec(GoodsSpec spec)
	{
		// Key is the goods id and value is the count, the same order TaskProxy uses for its pairs.
		return new KeyValuePair<int, int>(spec.goodsId,spec.num);
	}

	List<KeyValuePair<int, int>> _ConvertGoodsSpec(GoodsSpec[] specs)
	{
		var items = new List<KeyValuePair<int, int>>();
		foreach (var i in specs) {
			items.Add(_ConvertGoodsSpec(i));
		}
		return items;
	}


    #endregion

    void _ArrangeItems(List<KeyValuePair<int, int>> itemList) {
        content.Reset(itemList.Count, 2, itemList.Count);
        content.ResetPosition();

        // Each pooled grid cell is filled from itemList at the same index.
        for (int i = 0; i < content.items.Count; i++) {
            var alert = Pool.GetComponent<ItemAndNum>(content.items[i]);
            alert.UpdateContent(itemList[i]);
        }


        // A single item sits at the layout's centred position instead of the recorded grid
        // position.
        if (itemList.Count == 1) {
            content.transform.localPosition = contentMiddlePosition;
        } else {
            content.transform.localPosition = _defaultContentMiddlePosition;
        }

        // Rows hold two items, and each row after the first adds spacing.y. For 5 items that is
        // ceil(2.5) = 3 rows, so growth is 2 * spacing.y. One or two items give one row and no
        // growth.
        float contentMoveY = Mathf.Max(0, (Mathf.Ceil(itemList.Count / 2.0f) - 1) * content.spacing.y);

        midBackgroundSprite.height = (int)(_oldMidBackgroundHeight + contentMoveY);

        // The middle and upper blocks move up by half the growth while the lower block moves down
        // by half. A growth of 100 moves them +50 and -50.
        goMiddle.transform.localPosition = new Vector3(_oldMidGameObjectVector3.x, _oldMidGameObjectVector3.y + contentMoveY / 2.0f, _oldMidGameObjectVector3.z);

        backgroundSprite.height = (int)(_oldBackgroundSpriteHeight + contentMoveY);
        // The border copies the background's height so the outline matches after stretching.
        borderSprite.height = backgroundSprite.height;
        goUpper.transform.localPosition = new Vector3(_oldUpperGameObjectVector3.x, _oldUpperGameObjectVector3.y + contentMoveY / 2.0f, _oldUpperGameObjectVector3.z);

        goLower.transform.localPosition = new Vector3(_oldLowerGameObjectVector3.x, _oldLowerGameObjectVector3.y - contentMoveY / 2.0f, _oldLowerGameObjectVector3.z);

    }

    /// <summary>
    /// Records the geometry as it is at Awake, which later layouts use as their starting point.
    /// </summary>
    void _initPosition() {
        _oldMidBackgroundHeight = midBackgroundSprite.height;

        _oldBackgroundSpriteHeight = backgroundSprite.height;

        _oldMidGameObjectVector3 = goMiddle.transform.localPosition;

        _oldUpperGameObjectVector3 = goUpper.transform.localPosition;

        _oldLowerGameObjectVector3 = goLower.transform.localPosition;

        _defaultContentMiddlePosition = content.transform.localPosition;
    }

    void _OnClickCancelBtn(GameObject go) {
        if (_cancelHandler != null) {
            _cancelHandler();
        }
        Audio.PlayClickCancle();
        _Hide();
    }

    /// <summary>
    /// Runs the same OK path as the button for callers outside the event listener; the handler
    /// ignores its GameObject argument.
    /// </summary>
    public void OnClickOkBtn() {
        _OnClickOkBtn(gameObject);
    }

    void _OnClickOkBtn(GameObject go) {
        if (_okHandler != null) {
            _okHandler();
        }
        Audio.PlayClickOk();
        _Hide();
    }

    void _Hide() {
        ToClosePanel();
    }


    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(OkBtn).onClick -= _OnClickOkBtn;
    }
}
