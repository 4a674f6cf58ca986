/*
 * Shows the QTE skills as a carousel centered by UICenterOnChild. The item nearest the middle of
 * the scroll panel is drawn largest, becomes the only clickable one and fills the description,
 * name and rule labels. Update centers once after each opening and rescales every frame while
 * QTEManager reports a drag. The first drag event sets that flag, and it is cleared 0.5 seconds
 * after the centering motion ends. The rule button either activates the selected QTE through
 * LostQteProxy or shows how to obtain it.
 */
using UnityEngine;
using System.Collections;
using Basic.Managers;
using System.Collections.Generic;
using Basic;

public class LostQtePanel : MonoBehaviour
{
    private Layout_LostQtePanel _mLayout;
    private Layout_LostQtePanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_LostQtePanel>();
            }
            return _mLayout;
        }
    }
    //左边布局
    public UILabel _qteDesc { get { return _layout._qteDesc; } }                //描述
    public UILabel _qteName { get { return _layout._qteName; } }

    //右边布局
    public UIButton btnRule { get { return _layout.btnRule; } }                 //激活或取消技能
    public UIButton btnHelp { get { return _layout.btnHelp; } }                 //问号按钮 

    public UILabel txtRule { get { return _layout.txtRule; } }                       // 获取规则
    public UILabel txtLocked { get { return _layout.txtLocked; } }                   // 已经锁定

    public GameObject objDrag { get { return _layout.objDrag; } }
    private UIPanel _scollViewPanel;
    private Transform _transform;
    public UICenterOnChild m_UICenterOnChild { get { return _layout.m_UICenterOnChild; } }

    private int _qteCount;
    /// <summary>
    /// A value of -1 means no item has been chosen yet; Update then centers on item 0.
    /// </summary>
    private int _selectQteIndex;

    private List<LostQteItem> _qteItemList;
    public List<LostQteItem> qteItemList
    {
        get
        {
            if (null == _qteItemList)
            {
                // The list is built once from the layout's objects, so its order matches the
                // template order used by _InitLostQte.
                _qteItemList = _layout._qteItemList.ConvertAll(it => Pool.GetComponent<LostQteItem>(it));
            }
            return _qteItemList;
        }
    }
    public float m_fItemSpacing { get { return _layout.m_fItemSpacing; } }
    public float m_fOffsetScale { get { return _layout.m_fOffsetScale; } }


    private LostQteProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(LostQteProxy.NAME) as LostQteProxy; }
    }
    void Awake()
    {
        _selectQteIndex = -1;
        // _InitLostQte runs before _qteCount is taken and may already set _selectQteIndex from a
        // locked QTE.
        _InitLostQte();
        _qteCount = qteItemList.Count;
        _scollViewPanel = NGUITools.FindInParents<UIPanel>(m_UICenterOnChild.gameObject);
        _transform = m_UICenterOnChild.gameObject.transform;
        Pool.GetComponent<UIEventListener>(objDrag).onDrag += _OnDrag;
        Pool.GetComponent<UIEventListener>(btnRule).onClick += _OnClickBtnRule;
        Pool.GetComponent<UIEventListener>(btnHelp).onClick += _OnClickBtnHelp;
        m_UICenterOnChild.onMoveFinished += _OnMoveFinished;
        QTEManager.Instance.IsDrag = false;
        _open = true;
    }

    private bool _open = true;
    /// <summary>
    /// Reopening sets _open again, so the next Update recenters on the selection and rescales 0.2
    /// seconds later.
    /// </summary>
    public void ReOpen()
    {
        _open = true;
        UpdateQTEMsg();
    }

    void Update()
    {
        if (_open)
        {
            if (_selectQteIndex != -1)
            {
                m_UICenterOnChild.CenterOn(qteItemList[_selectQteIndex].transform);
            }
            else if (_selectQteIndex == -1)
            {
                m_UICenterOnChild.CenterOn(qteItemList[0].transform);
            }
            // The scale pass runs 0.2 seconds later, after CenterOn has started moving the items.
            // _open is cleared so that this happens once per opening.
            Invoke("UpdateScale", 0.2f);
            _open = false;
        }
        if (QTEManager.Instance.IsDrag)
        {
            UpdateScale();
        }
    }


    /// <summary>
    /// Converts the panel's world corners into the local space of the centering object and takes
    /// the midpoint of corners 0 and 2. The result can then be compared with the items'
    /// localPosition.
    /// </summary>
    private Vector3 GetPanelCenter()
    {
        var corners = _scollViewPanel.worldCorners;
        for (int i = 0; i < 4; ++i)
        {
            var v = corners[i];
            v = _transform.InverseTransformPoint(v);
            corners[i] = v;
        }
        return Vector3.Lerp(corners[0], corners[2], 0.5f);
    }

    void UpdateScale()
    {
        var panelCenter = GetPanelCenter();
        // min stays -1 when item 0 is the closest, and is then replaced by 0. A later item wins
        // only when its truncated distance is strictly smaller, so ties keep the earlier index.
        var min = -1;
        var minValue = -1;

        for (int i = 0, imax = _qteCount; i < imax; ++i)
        {
            qteItemList[i].canClick = false;
            var offsetPos = qteItemList[i].gameObject.transform.localPosition;
            var offset = offsetPos.x - panelCenter.x;
            if (i == 0)
            {
                minValue = (int)Mathf.Abs(offset);
            }
            else if (minValue > (int)Mathf.Abs(offset))
            {
                minValue = (int)Mathf.Abs(offset);
                min = i;
            }
            // Scale falls off linearly with horizontal distance: with 5 items, a spacing of 200
            // and an offset of 300, the scale is 1 - 300 / 1000 = 0.7.
            float scale = 1 - Mathf.Abs(offset) / (imax * m_fItemSpacing);
            qteItemList[i].gameObject.transform.localScale = new Vector3(scale, scale, scale);
        }
        if (min == -1)
        {
            min = 0;
        }
        qteItemList[min].canClick = true;
        if (min != _selectQteIndex)
        {
            _selectQteIndex = min;
            UpdateQTEPanel(_selectQteIndex);
        }
    }

    private void _InitLostQte()
    {
        var qteTplItems = TPLManager.instance.qteTplItems;
        // Templates are assigned by index, so the layout must provide at least as many items as
        // TPLManager has QTE templates.
        for (int i = 0; i < qteTplItems.Length; i++)
        {
            qteItemList[i].qteTplItem = qteTplItems[i];
        }
        UpdateQTEMsg();
    }

    public void UpdateQTEMsg()
    {
        for (int i = 0; i < qteItemList.Count; i++)
        {
            // Items whose id passes JudgeQTEId are drawn fully opaque, and the others at 0.4
            // alpha. The last locked item among them becomes the selection; if none is locked, the
            // previous selection is kept.
            if (QTEManager.Instance.JudgeQTEId((byte)qteItemList[i].qteTplItem.id))
            {
                qteItemList[i].QteIcon.alpha = 1;
                if (QTEManager.Instance.IsLockedQTEId(qteItemList[i].qteTplItem.id))
                {
                    _selectQteIndex = i;
                }
            }
            else
            {
                qteItemList[i].QteIcon.alpha = 0.4f;
            }
        }
        
        if (_selectQteIndex != -1)
         {
             UpdateQTEPanel(_selectQteIndex);
         }
        else
        {
            UpdateQTEPanel(0);
        }

    }

    public void HideQTEFX()
    {
        for (int i = 0; i < qteItemList.Count; i++)
        {
            qteItemList[i].QteFX.gameObject.SetActive(false);
        }
    }

    public void UpdateQTEPanel()
    {
        UpdateQTEPanel(_selectQteIndex);
        Invoke("UpdateScale", 0.2f);
    }

    void UpdateQTEPanel(int index)
    {
        if (QTEManager.Instance.IsQTECanUse(qteItemList[index].qteTplItem.id))
        {
            txtRule.text = OTManager.Get("Locked");
        }
        else
        {
            txtRule.text = OTManager.Get("ActiveCondition");
        }

        if (QTEManager.Instance.IsLockedQTEId(qteItemList[index].qteTplItem.id))
        {
            txtLocked.gameObject.SetActive(true);
        }
        else
        {
            txtLocked.gameObject.SetActive(false);
        }

        int count = qteItemList.Count;
        for (int i = 0; i < qteItemList.Count; i++)
        {
            qteItemList[i].QteFX.gameObject.SetActive(true);
            // Effects stay on for the selected item and its two ring neighbours: with 5 items and
            // index 0, items 0, 1 and 4 keep theirs.
            if (i != index && i != (index + 1) % count && i != (index + count - 1) % count)
            {

                qteItemList[i].QteFX.gameObject.SetActive(false);
            }
        }
        _qteDesc.text = qteItemList[index].qteTplItem.str_desc;
        _qteName.text = qteItemList[index].qteTplItem.str_qte_name;
    }

    void _OnDrag(GameObject go, Vector2 delta)
    {
        if (!QTEManager.Instance.IsDrag)
        {
            QTEManager.Instance.IsDrag = true;
        }
    }

    void _OnClickBtnRule(GameObject go)
    {
        // _selectQteIndex must already point at an item here; it is set by UpdateScale or by a
        // locked QTE.
        if (QTEManager.Instance.IsQTECanUse(qteItemList[_selectQteIndex].qteTplItem.id))
        {
            proxy.SetQTESkill((byte)qteItemList[_selectQteIndex].qteTplItem.id);
        }
        else                                                                                                               //如果取不到规则就弹出规则栏 
        {
            _qteDesc.text = qteItemList[_selectQteIndex].qteTplItem.str_gain_rule;
        }
    }

    void _OnClickBtnHelp(GameObject go)
    {
        Facade.Instance.SendNotification(Notes.SHOW_HELP_PANEL, false);
    }
    void _OnMoveFinished()
    {
        // Stopping the coroutine by name first restarts the 0.5 second wait, so the drag flag
        // clears only after the last move finishes.
        StopCoroutine("ResetDragState");
        StartCoroutine("ResetDragState");
    }

    IEnumerator ResetDragState()
    {
        yield return new WaitForSeconds(0.5f);
        QTEManager.Instance.IsDrag = false;
    }

    void Destroy()
    {
        Pool.GetComponent<UIEventListener>(objDrag).onDrag -= _OnDrag;
        Pool.GetComponent<UIEventListener>(btnRule).onClick -= _OnClickBtnRule;
        Pool.GetComponent<UIEventListener>(btnHelp).onClick -= _OnClickBtnHelp;
    }
}
