/*
 * Fills a preview card from a goods id: setting lotteryHeroShowId looks up the entry and writes
 * its name and first description. Entries with a part name are drawn through UIUtil.SetChipSprite
 * with the part badge shown. Other entries hide the badge, set the icon directly and tint the
 * frame with the quality's grade colour.
 */
using UnityEngine;

public class LotteryHeroShow : MonoBehaviour {
	private Layout_LotteryHeroShow _mLayout;
	private int _lotteryHeroShowId;
	
	private Layout_LotteryHeroShow _layout
	{
		get
		{
			if (this._mLayout == null)
			{
				this._mLayout = base.GetComponent<Layout_LotteryHeroShow>();
			}
			return this._mLayout;
		}
	}

	public UISprite heroIcon
	{
		get
		{
			return this._layout.heroIcon;
		}
	}

	public UILabel heroName
	{
		get
		{
			return this._layout.heroName;
		}
	}

	public UILabel heroDesc
	{
		get
		{
			return this._layout.heroDesc;
		}
	}
	
	public UISprite imgPart 
	{
		get
		{
			return _layout.imgPart;
		}
	}
	
	public UISprite imgFrame
	{
		get
		{
			return this._layout.imgFrame;
		}
	}

	public int lotteryHeroShowId
	{
		set
		{
			_lotteryHeroShowId = value;
			GoodsEntity heroEntity = ItemManager.instance.GetGoodsEntity( _lotteryHeroShowId );
			heroName.text = heroEntity.goods_name;
			heroDesc.text = heroEntity.desc1;
			if(!string.IsNullOrEmpty(heroEntity.part))
			{
				UIUtil.SetChipSprite(heroIcon,imgFrame,heroEntity.icon,heroEntity.quality);
				imgPart.gameObject.SetActive(true);
				imgPart.spriteName = heroEntity.part;
			}
			else
			{
				imgPart.gameObject.SetActive(false);
				heroIcon.spriteName = heroEntity.icon;
				imgFrame.color = ItemManager.instance.GetGradeColor(heroEntity.quality);			
			}
		}
	}
}
