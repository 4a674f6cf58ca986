/*
 * Shows a hero head icon: setting lotteryHeroId looks up that goods entry and puts its icon on
 * spriteHead, with layout parts fetched once from Layout_LotteryHero and cached.
 */
using UnityEngine;

public class LotteryHero : MonoBehaviour {
	private Layout_LotteryHero _mLayout;
	public int lottryHeroId;
	
	private Layout_LotteryHero _layout
	{
		get
		{
			if (this._mLayout == null)
			{
				this._mLayout = base.GetComponent<Layout_LotteryHero>();
			}
			return this._mLayout;
		}
	}

	public UISprite spriteHead
	{
		get
		{
			return this._layout.spriteHead;
		}
	}

	public UISprite spriteBorder
	{
		get
		{
			return this._layout.spriteBorder;
		}
	}
	
	void Start () {
		
	}
	
	public int lotteryHeroId 
	{
		get 
		{
			return lottryHeroId;
		} 
		set 
		{
			lottryHeroId = value;
			GoodsEntity tempGoodsEntity = ItemManager.instance.GetGoodsEntity( lottryHeroId );
			spriteHead.spriteName = tempGoodsEntity.icon;
		}
	}
}
