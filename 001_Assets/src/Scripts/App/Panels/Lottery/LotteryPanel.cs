/*
 * Runs the lottery carousel panel. On init it hooks close and background-drag handlers, requests
 * lottery data and pushes a town UI state that _Dispose pops again. While
 * LotteryGoodsManager.Instance.isDrag is set, by a drag here or on any card, Update rescales every
 * card by its distance from the scroll view centre and makes only the nearest card clickable. When
 * UICenterOnChild finishes moving, the flag is cleared half a second later, which stops the
 * rescaling.
 */
using UnityEngine;

using PureMVC.Patterns;
using PureMVC.Interfaces;
using Basic.Managers;
using System.Collections.Generic;

public class LotteryPanel : Panel
{
    #region | Needed Components |
    private Layout_LotteryPanel _mLayout;
    private Layout_LotteryPanel _layout { get{ if(_mLayout == null){ _mLayout = GetComponent<Layout_LotteryPanel>(); } return _mLayout; }}
    public UIButton btnClose{ get { return _layout.btnClose; } }
    public UIButton btnWebClose{ get { return _layout.btnWebClose; } }
    public GameObject m_objBg{ get { return _layout.m_objBg; } }
    public UICenterOnChild m_UICenterOnChild{ get { return _layout.m_UICenterOnChild; } }

    private List<LotteryItem> _lotteryItems;
    /// <summary>
    /// Cards are wrapped once from the layout's objects and cached; UpdateScale and UpdateLottery
    /// both index them in this order.
    /// </summary>
    public List<LotteryItem> m_LotteryItemList{ 
        get { 
            if(_lotteryItems == null)
                _lotteryItems = _layout.m_LotteryItemList.ConvertAll<LotteryItem>(it=> Pool.GetComponent<LotteryItem>(it));

            return _lotteryItems; 
        } 
    }
    #endregion

    #region | Info |
    /// <summary>
    /// True until the first Update, which forces one rescale so cards have sizes before any drag.
    /// </summary>
    private bool m_bOpen = true;
    #endregion

    #region | When into LotteryPanel First using |
    public float m_fItemSpacing { get{ return _layout.m_fItemSpacing; } }
    public float m_fOffsetScale { get{ return _layout.m_fOffsetScale; } }
    public Vector3 m_vec3Offset { get{ return _layout.m_vec3Offset; } }
    #endregion

    private UIPanel m_ScollViewPanel;
    private Transform m_Transform;
	#region | Init |

	protected override void _Init()
    {
		Pool.GetComponent<UIEventListener>(btnClose.gameObject).onClick += _OnClickClose;
        // 拖动lottery 
        Pool.GetComponent<UIEventListener>(m_objBg).onDrag += _OnDrag;

        // The nearest parent UIPanel is the scroll view; its corners give the centre used by
        // UpdateScale.
        m_ScollViewPanel = NGUITools.FindInParents<UIPanel>(m_UICenterOnChild.gameObject);
        m_Transform = m_UICenterOnChild.gameObject.transform;

        m_UICenterOnChild.onMoveFinished += this._OnMoveFinished;

        m_bOpen = true;

        // 拖拽停止
        LotteryGoodsManager.Instance.isDrag = false;

        // 手动向服务器请求获取初始化数据
        Facade.Instance.SendNotification("GET_LOTTERY_DATA");

        // 保存当前 最近状态
        Facade.Instance.SendNotification("PUSH_TOWNUI_STATE",TownUIBase.State.Bar_Menu_DisableTask);

        if(btnWebClose)
            btnWebClose.gameObject.SetActive(false);
        btnClose.gameObject.SetActive(true);
    }
    #endregion

    #region | Focus |
    /// <summary>
    /// Stopping before starting leaves only the latest reset pending, so a new move finishing
    /// within 0.5 s pushes the reset back.
    /// </summary>
    private void _OnMoveFinished ()
    {
        StopCoroutine("ResetDragState");
        StartCoroutine ("ResetDragState");
    }
    
    private System.Collections.IEnumerator ResetDragState()
    {
        yield return new WaitForSeconds(0.5f);
        LotteryGoodsManager.Instance.isDrag = false;
    }
    #endregion

    private void _OnDrag(GameObject go, Vector2 delta)
    {
        if(!LotteryGoodsManager.Instance.isDrag)
            LotteryGoodsManager.Instance.isDrag = true;
    }

    #region | Close |
    private void _OnClickClose(GameObject go)
    {
        Audio.PlayClip("Close");
        Facade.Instance.SendNotification("HIDE_LOTTERY");
    }
    #endregion

    #region | Destory |
    protected override void _Dispose()
    {
        // 保存当前 最近状态
        Facade.Instance.SendNotification("POP_TOWNUI_STATE",TownUIBase.State.Bar_Menu_DisableTask);

        Pool.GetComponent<UIEventListener>(btnClose.gameObject).onClick -= _OnClickClose;
        // 拖动lottery 
        Pool.GetComponent<UIEventListener>(m_objBg).onDrag -= _OnDrag;

        m_UICenterOnChild.onMoveFinished -= this._OnMoveFinished;
    }
    #endregion

    #region | Increase / Derease |
    void Update()
    {
        if(m_bOpen)
        {
            UpdateScale ();
            m_bOpen = false;
        }
        if(LotteryGoodsManager.Instance.isDrag)
        {
            UpdateScale ();
        }
    }

	/// <summary>
	/// Converts the panel's world corners into m_UICenterOnChild's local space and returns the
	/// midpoint of opposite corners 0 and 2, so the result can be compared with the cards'
	/// localPosition.
	/// </summary>
	private Vector3 _GetPanelCenter()
	{
		Vector3[] corners = m_ScollViewPanel.worldCorners;
		
		for (int j = 0; j < 4; ++j)
		{
			Vector3 v = corners[j];
			v = m_Transform.InverseTransformPoint(v);
			corners[j] = v;
		}
		return Vector3.Lerp(corners[0],corners[2], 0.5f);
	}

    /// <summary>
    /// Only x distance counts. Scale is 1 - |dx| / (count * spacing), so with 5 cards and spacing
    /// 200, a card 300 away gets 0.7. The nearest card by truncated integer distance becomes
    /// clickable, and on a tie the earlier card wins.
    /// </summary>
    public void UpdateScale()
	{
		Vector3 _center = _GetPanelCenter();
		int _itemNum = m_LotteryItemList.Count;
        int position = 0;
        int tempDis = -1;
		for(int i = 0;i<_itemNum;i++)
		{
			m_LotteryItemList[i].CanClick = false;
            Vector3 itemCenter = m_LotteryItemList[i].gameObject.transform.localPosition;
            float _x = itemCenter.x - _center.x;
            if(i == 0)
            {
                tempDis = (int)Mathf.Abs(_x);
            }
            else if(tempDis > (int)Mathf.Abs(_x))
            {
                tempDis = (int)Mathf.Abs(_x);
                position = i;
            }

			float _relative = 1-Mathf.Abs(_x)/(_itemNum*m_fItemSpacing);
			m_LotteryItemList[i].gameObject.transform.localScale = new Vector3(_relative,_relative,_relative);
		}

        // Every other card was already set to not clickable inside the loop.
        m_LotteryItemList[position].CanClick = true;
	}
    #endregion

    #region | update For Data |
    /// <summary>
    /// Counts templates with superType 1 and refreshes that many cards, never more than the list
    /// holds; each card pulls its own data by type, so the array only sets the count.
    /// </summary>
    public void UpdateLottery()
    {
        var dt = System.Array.FindAll(TPLManager.instance.lotteryGoodsTplItems, p => p.superType == 1);
        for(int i = 0; i < Mathf.Min(m_LotteryItemList.Count, dt.Length); i += 1) {
            m_LotteryItemList[i].UpdateItemData();
        }
    }
    #endregion
}
