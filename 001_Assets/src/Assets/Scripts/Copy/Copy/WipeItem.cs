/*
 * Fills one run entry of the sweep result. It sets the title from the run number and shows
 * experience and coin from the type 2 and type 1 rewards. The remaining rewards are merged by
 * item_id into a five-per-row icon grid, and the background grows to fit, which the parent uses to
 * stack entries.
 */
using UnityEngine;
using NetProtocol;
using System.Collections.Generic;
using Basic.Managers;
using System;

public class WipeItem : MonoBehaviour
{
	private Layout_WipeItem _mLayout;
	private Layout_WipeItem _layout
	{
		get
		{
			if(_mLayout == null)
			{
				_mLayout = GetComponent<Layout_WipeItem>();
			}
			return _mLayout;
		}
	}
	
	public UILabel txtTitle{get{return _layout.txtTitle;}}
	public Phalanx phalanxItem{get{return _layout.phalanxItem;}}
	public UISprite backgroundSprite{get{return _layout.backgroundSprite;}}
	public UILabel txtExp{get{return _layout.txtExp;}}
	public UILabel txtCoin{get{return _layout.txtCoin;}}
	public GameObject goNoRewardNotice{get{return _layout.goNoRewardNotice;}}

	private int _backgroundHeightInit = -1;

	public void UpdateContent(List<Wipe_reward> reward,int index)
	{
		txtTitle.text = OTManager.Get("copy_wipe_item_title", index.ToString());
		// The list must hold a type 2 and a type 1 entry; otherwise Find returns null and reading
		// count throws.
		txtExp.text = OTManager.Get("copy_wipe_exp_str")+reward.Find(r=>r.type == 2).count;
		txtCoin.text = OTManager.Get("copy_colon")+reward.Find(r=>r.type == 1).count;
		List<Wipe_reward> wr = reward.FindAll(r=>r.type !=2 && r.type != 1);
		List<Wipe_reward> newWr = new List<Wipe_reward>();
		for(int i = 0;i <wr.Count;i ++ )
		{
			if(newWr.Exists(item=>item.item_id == wr[i].item_id))
			{
				// Merging writes the total into the first matching element of the incoming list.
				newWr.Find(item=>item.item_id == wr[i].item_id).count += wr[i].count;
			}
			else
			{
				newWr.Add(wr[i]);
			}
		}
		// column holds the row count; twelve items give CeilToInt(12/5f) = 3 rows.
		int column = Mathf.CeilToInt(newWr.Count / 5f);
		phalanxItem.Reset(column,5,newWr.Count);

		for(int i = 0; i < newWr.Count; i ++)
		{
			phalanxItem.Get<ImageIcon>(i).UpdateContent(newWr[i].item_id,newWr[i].count);
		}
		
		//没有奖励提示
		if(newWr.Count == 0)
		{
			// Only ever switched on here; the parent panel switches it off on close.
			goNoRewardNotice.SetActive(true);
		}
		
		if(_backgroundHeightInit < 0)
		{
			_backgroundHeightInit = backgroundSprite.height;
		}
		// Adds 100 per row beyond the first to the height captured on the first call, and Max
		// keeps an empty grid at the base height.
		backgroundSprite.height = _backgroundHeightInit + Mathf.Max((column -1),0)*100;
	}
}
