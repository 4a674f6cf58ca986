/*
 * Fills one reward cell from a server reward entry. Currency shows the gold icon with a bare
 * count. Goods look up their GoodsEntity and show either a chip sprite with a corner mark or a
 * plain sliced icon, with the count prefixed by "X".
 */
using UnityEngine;
using NetProtocol;

public class ExpeditionGetRewardItem : MonoBehaviour 
{
    private Layout_ExpeditionGetRewardItem _mLayout;
	
	private Layout_ExpeditionGetRewardItem _layout
	{
		get
		{
			if ( _mLayout == null )
			{
				_mLayout = GetComponent< Layout_ExpeditionGetRewardItem >();
			}
			return _mLayout;
		}
	}
	public UISprite pngReward
	{
		get
		{
			return _layout.pngReward;
		}
	}
	public UILabel txtRewardCount
	{
		get
		{
			return _layout.txtRewardCount;
		}
	}
	/// <summary>
	/// 道具背景框
	/// </summary>
	public UISprite bgIocn
	{
		get
		{
			return _layout.bgIocn;
		}
	}
	/// <summary>
	/// 碎片情况下的角标
	/// </summary>
	public UISprite sotne
	{
		get
		{
			return _layout.sotne;
		}
	}

	/// <summary>
	/// Goods whose type equals this value get no background frame.
	/// </summary>
	private const int CURRENCY_TYPE = 5;
	public void UpdateExpeditionGetRewardItem( GetExpeditionRewardDown getExpeditionRewardDown)
	{

        Log.Debug("getExpeditionRewardDown.itemTplId" + getExpeditionRewardDown.itemTplId);
         Log.Debug("getExpeditionRewardDown.type" + getExpeditionRewardDown.type);
        // Types other than currency and goods fall to the default case and leave every widget as
        // it was.
        switch( getExpeditionRewardDown.type )
		{
		    case ( (int)CategoryType.currency ) :
                pngReward.spriteName = "goldicon";
			    txtRewardCount.text = getExpeditionRewardDown.itemNum.ToString();
		        break;
		    case ( (int)CategoryType.goods ) :
                bgIocn.gameObject.SetActive(true);
			    GoodsEntity goodsEntity = ItemManager.instance.GetGoodsEntity(getExpeditionRewardDown.itemTplId);
			    // A non-empty part marks a chip: UIUtil draws the icon and frame by quality, and
			    // the part name becomes the corner sprite.
			    if(!string.IsNullOrEmpty(goodsEntity.part))
			    {
			        UIUtil.SetChipSprite(pngReward , bgIocn , goodsEntity.icon , goodsEntity.quality);
					sotne.gameObject.SetActive(true);
					sotne.spriteName = goodsEntity.part;
			    }
			    else
			    {
                    pngReward.spriteName = goodsEntity.icon;
					pngReward.type  = UISprite.Type.Sliced;
					if( goodsEntity.type != CURRENCY_TYPE )
						bgIocn.spriteName = "BG01";
					else
						bgIocn.spriteName = string.Empty;
					// The corner mark is hidden here so a reused cell that last showed a chip does
					// not keep it.
					sotne.gameObject.SetActive(false);
			    }
                txtRewardCount.text = "X" + getExpeditionRewardDown.itemNum.ToString();
		        break;
		    default:
		        break;
		
		}
	}
}
