/*
 * Fills one reward cell with an icon, quality styling and two text lines. A non-empty part name
 * selects the chip display: UIUtil.SetChipSprite draws it and the part overlay is shown. Otherwise
 * the plain icon is used, the overlay is hidden and the grade sprite is tinted with the quality's
 * colour.
 */
using UnityEngine;
using Unity.Linq;
using Basic.Managers;
using Basic.Structure;
public class DownRewardItem : MonoBehaviour
{
   #region  Methods

    private Layout_DownRewardItem _mLayout;

    #endregion

    #region  Properties

    private Layout_DownRewardItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_DownRewardItem>();
            }
            return _mLayout;
        }
    }
    public  UISprite m_spGoodsItem
    {get{return _layout.m_spGoodsItem;}}

    public UILabel    m_labGoodsInfor
    {get{return _layout.m_labGoodsInfor;}}
    public UILabel    m_labInfor
    {get{return _layout.m_labInfor;}}

    public UISprite pngGrade
    {get{return _layout.pngGrade;}}

    public UISprite imgPart
    {get{return _layout.imgPart;}}

   #endregion

    #region  Methods

    public void SetItem(string spName,string goodsInfor,string infor,int  quality,string part)
    {
        // Null and empty part values both take the plain-item branch.
        if(!string.IsNullOrEmpty(part))
        {
           
            UIUtil.SetChipSprite(m_spGoodsItem,pngGrade,spName,quality);
            
          
             imgPart.gameObject.SetActive(true);
             imgPart.spriteName = part;
            
        }
        else
        {
            imgPart.gameObject.SetActive(false);
            m_spGoodsItem.spriteName = spName;
            pngGrade.color = ItemManager.instance.GetGradeColor(quality);
        }
        // Both text lines are set the same way in either branch; string.Empty blanks the second,
        // as GetSignInRewardPanel passes.
        m_labGoodsInfor.text = goodsInfor;
        m_labInfor.text = infor;
    }
   
   #endregion

}
