/*
 * Tints a tab icon from the sibling Layout_SmallTabItem: white when the tab is chosen, gray
 * otherwise.
 */
using UnityEngine;
using Basic.Managers;
using PureMVC.Patterns;

public class SmallTabItem : MonoBehaviour
{
    #region | Needed Components |
    private Layout_SmallTabItem _mLayout;
    private Layout_SmallTabItem _layout { get{ if(_mLayout == null){ _mLayout = GetComponent<Layout_SmallTabItem>(); } return _mLayout; }}
    public UISprite m_SpIcon{ get {return _layout.m_SpIcon; } }
    #endregion

    #region | Method |
    public void SetColor(bool IsChoose)
    {
        if(IsChoose)
        {
            m_SpIcon.color = Color.white; 
        }
        else
        {
            m_SpIcon.color = Color.gray; 
        }
    }
    #endregion
}
