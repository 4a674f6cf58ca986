/*
 * Pages through VIP level descriptions one level at a time, using forward and backward buttons.
 * m_iIndex is the 0-based page, shared by Awake, Init and both click handlers. Each of these
 * writes the title for level m_iIndex + 1 and the matching entry of VipIntroductionManager's list.
 * A switch on the index then decides which buttons show and labels them with the neighbouring
 * levels. Init relies on the list and the label prefix that Awake fills in.
 */
using UnityEngine;
using System.Collections.Generic;
using Basic.Managers;
public class VIPInformationControl : MonoBehaviour {

    #region  Members

    /// <summary>
    /// Cached layout component, fetched lazily by _layout on first use; the button and label
    /// properties below all read through it.
    /// </summary>
    private Layout_VIPInformationControl _mLayout;
    private int m_iIndex;
    /// <summary>
    /// Entry count of the introduction list, taken once in Awake; the forward handler keeps
    /// m_iIndex below it.
    /// </summary>
    private int m_iMaxIndex;
    private List<VIPIntroduction> m_InformationList;

    /// <summary>
    /// Localized prefix for the forward and backward button labels; the neighbouring level number
    /// is appended to it.
    /// </summary>
    private string _checkVipLevel;

    #endregion


    #region  Properties

    private Layout_VIPInformationControl _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_VIPInformationControl>();
            }
            return _mLayout;
        }
    }
    public UIButton m_btnForward
    {
        get
        {
            return _layout.m_btnForward;
        }
    }

    public UIButton m_btnBackward
    {
        get
        {
            return _layout.m_btnBackward;
        }
    }

    public UILabel m_labInformation
    { get { return _layout.m_labInformation; } }

    public UILabel m_labTitle
    { get { return _layout.m_labTitle; } }

    public UILabel m_labForward
    { get { return _layout.m_labForward; } }

    public UILabel m_labBackward
    { get { return _layout.m_labBackward; } }

    #endregion

    #region Methods

    /// <summary>
    /// Starts on the first page: title for level 1, forward label for level 2, backward button
    /// hidden. The list must already hold at least one entry, because element 0 is read here.
    /// </summary>
    private void Awake()
    {
        m_iIndex = 0;
        m_labTitle.text = OTManager.Get("shop_vip_des", (1 + m_iIndex).ToString());
        _checkVipLevel = OTManager.Get("shop_check_vip_privilege");
        m_btnForward.gameObject.SetActive(true);
        m_labForward.text = _checkVipLevel +(m_iIndex +2).ToString();

        m_InformationList = new List<VIPIntroduction>();
        // The list reference comes straight from the manager, so its length at this moment fixes
        // m_iMaxIndex.
        m_InformationList = VipIntroductionManager.Instance.VipIntroductionList;
        m_iMaxIndex = m_InformationList.Count;
        m_labInformation.text = m_InformationList[m_iIndex].Vip_Introduction;
        m_btnBackward.gameObject.SetActive(false);

        Pool.GetComponent<UIEventListener>(m_btnForward).onClick += _OnClickForward;
        Pool.GetComponent<UIEventListener>(m_btnBackward).onClick += _OnClickBackward;

    }

    /// <summary>
    /// Jumps to a given page. initIndex must be a valid index into the list, because nothing here
    /// clamps it.
    /// </summary>
    public void Init(int initIndex) 
    {
        m_iIndex = initIndex;
        m_labTitle.text = OTManager.Get("shop_vip_des", (1 + m_iIndex).ToString());
        m_labInformation.text = m_InformationList[m_iIndex].Vip_Introduction;

        // Page i labels forward with level i + 2 and backward with level i, the levels either side
        // of the shown level i + 1. For example, index 3 shows level 4, forward says 5 and
        // backward says 3. Index 0 hides backward and index 14 hides forward.
        switch (m_iIndex) 
        {
            case 0:
                m_btnForward.gameObject.SetActive(true);
                m_labForward.text = _checkVipLevel + (m_iIndex + 2).ToString();
                m_btnBackward.gameObject.SetActive(false);
                break;

            case 14:
                m_btnForward.gameObject.SetActive(false);
                m_btnBackward.gameObject.SetActive(true);
                m_labBackward.text = _checkVipLevel + m_iIndex.ToString();
                break;
            default:
                m_btnForward.gameObject.SetActive(true);
                m_labForward.text = _checkVipLevel + (m_iIndex + 2).ToString();
                m_btnBackward.gameObject.SetActive(true);
                m_labBackward.text = _checkVipLevel + m_iIndex.ToString();
                break;

        }
    
    
    }
    private void _OnClickBackward(GameObject go) 
    {
        // Stops at the first page so the list is never read at index -1; a click there just
        // redraws page 0.
        if (m_iIndex > 0) 
        {
            m_iIndex --;
        }
        m_labTitle.text = OTManager.Get("shop_vip_des", (1 + m_iIndex).ToString());
        m_labInformation.text = m_InformationList[m_iIndex].Vip_Introduction;
        

        switch (m_iIndex) 
        {
            case 0:
                m_btnForward.gameObject.SetActive(true);
                m_labForward.text = _checkVipLevel + (m_iIndex + 2).ToString();
                m_btnBackward.gameObject.SetActive(false);
                break;

            case 14:
                m_btnForward.gameObject.SetActive(false);
                m_btnBackward.gameObject.SetActive(true);
                m_labBackward.text = _checkVipLevel + m_iIndex.ToString();
                break;
            default:
                m_btnForward.gameObject.SetActive(true);
                m_labForward.text = _checkVipLevel + (m_iIndex + 2).ToString();
                m_btnBackward.gameObject.SetActive(true);
                m_labBackward.text = _checkVipLevel + m_iIndex.ToString();
                break;

        }
    }

    private void _OnClickForward(GameObject go) 
    {
        // Stops at the last list entry, which keeps the read below in range; the switch itself
        // hides the forward button only at index 14.
        if (m_iIndex < m_iMaxIndex - 1) 
        {
            m_iIndex ++;
        }

        m_labTitle.text = OTManager.Get("shop_vip_des", (1 + m_iIndex).ToString()); 
        m_labInformation.text = m_InformationList[m_iIndex].Vip_Introduction;
        Log.Debug("Vip introduction :" + m_labInformation.text);
        switch (m_iIndex) 
        {
            case 0:
                m_btnForward.gameObject.SetActive(true);
                 m_labForward.text = _checkVipLevel + (m_iIndex + 2).ToString();
                m_btnBackward.gameObject.SetActive(false);
                break;

            case 14:
                m_btnForward.gameObject.SetActive(false);
                m_btnBackward.gameObject.SetActive(true);
                m_labBackward.text =_checkVipLevel +   m_iIndex.ToString();
                break;
            default:
                 m_btnForward.gameObject.SetActive(true);
                  m_labForward.text = _checkVipLevel + (m_iIndex + 2).ToString();
                 m_btnBackward.gameObject.SetActive(true);
                 m_labBackward.text = _checkVipLevel + m_iIndex.ToString();
                break;
            
        }
    
    
    
    }


    #endregion
}
