/*
 * Shows the results of a multi-run sweep. UpdateContent lays out one WipeItem per run and merges
 * the extra rewards of all runs into one icon grid. It then starts ShowWipeReward, which reveals
 * the runs one after another before showing the merged grid, the completion stamp and the close
 * button. The panel is reused through Pool, so _Init restores the finished layout when it is
 * opened again, and _OnClickBtnClose hides the per-run notices before recycling it. Original sizes
 * are captured once so that repeated updates do not compound.
 */
using UnityEngine;
using System.Collections;
using NetProtocol;
using System.Collections.Generic;
using Basic.Managers;
using Basic.Patterns;

public class WipeCopyDotaReward : Panel
{
	/// <summary>
	/// Vertical gap between stacked run entries, and between the last entry and the extra-reward
	/// block.
	/// </summary>
	private const int BLANK = 10;
	/// <summary>
	/// Extra-reward icons per grid row; seven rewards give CeilToInt(7/5f) = 2 rows.
	/// </summary>
	private const int MAX_COLUMN_NUM = 5;

	private Layout_WipeCopyDotaReward _mLayout;
	private Layout_WipeCopyDotaReward _layout
	{
		get
		{
			if(_mLayout == null)
			{
				_mLayout = GetComponent<Layout_WipeCopyDotaReward>();
			}
			return _mLayout;
		}
	}
	
	public UISprite otherBackgroundSprite{get{return _layout.otherBackgroundSprite;}}
	public Phalanx phalanxWipe{get{return _layout.phalanxWipe;}}
	public Phalanx phalanxItem{get{return _layout.phalanxItem;}}
	public Transform otherContainer{get{return _layout.otherContainer;}}
	public UISprite imgWipeComplete{get{return _layout.imgWipeComplete;}}
	public UIButton btnClose{get{return _layout.btnClose;}}
	public UIScrollView uiScrollView{get{return _layout.uiScrollView;}}
	public UICenterOnChild uiCenterOnChild{get{return _layout.uiCenterOnChild;}}
	public float showInterval { get { return _layout.showInterval; } }

	private Vector3 _otherContainerPosition;
	private Vector3 _touchSize;
	private Vector3 _touchCenter;
	private Vector3 _phalanxWipeLocalpositionInit;
	private float _uiScrollViewLocalPosition_Init_Y;
	private bool _initFinish;
	/// <summary>
	/// -1 means not yet captured. The designer height is stored on the first update so each resize
	/// starts from it rather than from the last resized value.
	/// </summary>
	private int _otherBackgroundHeightInit = -1;

	protected override void _Init()
	{
		Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickBtnClose;

		uiScrollView.ResetPosition();
		// Skipped on the first open. On later opens, when the panel comes back from the pool, this
		// restores the end state of the reveal animation, with the extra-reward block 143 units
		// below the last run entry.
		if(_initFinish)
		{
			otherContainer.gameObject.SetActive(true);
			phalanxWipe.items.ForEach (item => {
				item.SetActive(true);
			});
			phalanxItem.items.ForEach (item => {
				item.SetActive(true);
			});
			btnClose.gameObject.SetActive(true);
			imgWipeComplete.transform.localScale = Vector3.one;
			if(phalanxWipe.items.Count != 0)
			{
				otherContainer.transform.localPosition = new Vector3(
					x:0,
					y:phalanxWipe.items[phalanxWipe.items.Count -1].transform.localPosition.y-143,
					z:phalanxWipe.items[phalanxWipe.items.Count -1].transform.localPosition.z);
			}
		}
		_initFinish = true;
	}

	private void _OnClickBtnClose(GameObject go)
	{
		PureMVC.Patterns.Facade.Instance.SendNotification("BOOK_UPDATE");
		// WipeItem turns its no-reward notice on but never off, so it is cleared here before the
		// panel goes back to the pool.
		for(int i = 0; i < phalanxWipe.items.Count; i ++)
		{
			Pool.GetComponent<WipeItem>(phalanxWipe.items[i]).goNoRewardNotice.SetActive(false);
		}
		Pool.Recycle(gameObject);
	}

	protected override void _Dispose ()
	{
		Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickBtnClose;
		uiScrollView.ResetPosition();
		base._Dispose ();
	}

	public void UpdateContent(Wipe_copyDown[] data)
	{
		// Kept hidden until ShowWipeReward finishes, so the panel cannot be closed mid-animation.
		btnClose.gameObject.SetActive(false);
		int i = 0;
		List<Wipe_other_reward> allOtherReward = new List<Wipe_other_reward>();
		phalanxWipe.Reset (data.Length,1,data.Length);
		phalanxWipe.items.ForEach (item => {
			item.SetActive(false);
		});
		for (i = 0; i < data.Length; i ++)
		{
			var others = data[i].wipe_other_reward;
			for(int j = 0; j < others.Length; j ++)
			{
				// Extra rewards with the same item_id and type are merged, and the count is added
				// into the first matching element, which is the object from data itself. For
				// example, runs giving 2 and 3 of one item yield one entry of 5.
				Wipe_other_reward or = allOtherReward.Find(o=>o.item_id == others[j].item_id && o.type == others[j].type);
				if(or != null)
				{
					or.count += others[j].count;
				}
				else
				{
					allOtherReward.Add(others[j]);
				}
			}

			WipeItem item = phalanxWipe.Get<WipeItem>(i);
			item.UpdateContent(new List<Wipe_reward>(data[i].wipe_reward),i+1);
			// Each entry after the first goes below the previous one by that entry's background
			// height plus BLANK, since WipeItem resizes its background to fit its own rows.
			if(i > 0)
			{
				WipeItem item1 = phalanxWipe.Get<WipeItem>(i-1);
				item.transform.localPosition = new Vector3(
					x:item.transform.localPosition.x,
					y:item1.transform.localPosition.y - item1.backgroundSprite.height - BLANK,
					z:item.transform.localPosition.z);
			}
		}

		otherContainer.gameObject.SetActive(false);
		phalanxItem.Reset(Mathf.CeilToInt(allOtherReward.Count / (float)MAX_COLUMN_NUM),MAX_COLUMN_NUM,allOtherReward.Count);
		if(_otherBackgroundHeightInit < 0)
		{
			_otherBackgroundHeightInit = otherBackgroundSprite.height;
		}
		// The background grows by 100 for each grid row beyond the first; seven rewards give 2
		// rows and a height of init + 100.
		otherBackgroundSprite.height = _otherBackgroundHeightInit + (Mathf.CeilToInt(allOtherReward.Count / (float)MAX_COLUMN_NUM) -1)*100;

		for(i = 0; i < allOtherReward.Count; i ++)
		{
			phalanxItem.Get<ImageIcon>(i).UpdateContent(allOtherReward[i].item_id,allOtherReward[i].count);
		}
		StartCoroutine(ShowWipeReward());
	}
	
	/// <summary>
	/// Reveals the run entries one at a time. Everything is hidden for 0.1 s, then each entry
	/// scales up from 0.001 over 0.4 s, and the view centres on every entry after the first. With
	/// three runs the merged block appears after 0.1 + 0.4 + 0.8 + 0.8 = 2.1 s.
	/// </summary>
	private IEnumerator ShowWipeReward()
	{
		for(int i = 0; i < phalanxWipe.items.Count; i ++)
		{
			phalanxWipe.items[i].SetActive(false);
		}
		yield return new WaitForSeconds(0.1f);
		for(int i = 0; i < phalanxWipe.items.Count; i ++)
		{
			phalanxWipe.items[i].SetActive(true);
			phalanxWipe.items[i].transform.localScale =Vector3.one*0.001f;
			iTween.ScaleTo(phalanxWipe.items[i].gameObject,Vector3.one,0.4f);
			// The first entry gets a single 0.4 s wait; each later one waits 0.4 s for its
			// scale-up and another 0.4 s after centring.
			if(i!=0)
			{
				yield return new WaitForSeconds(0.4f);
			}
			if(i >= 1)
			{
				uiCenterOnChild.enabled = true;
				uiCenterOnChild.CenterOnCustom(phalanxWipe.items[i].transform,0.52f);
			}
			yield return new WaitForSeconds(0.4f);
			// Starts the next entry's scale-up early; that entry is activated at the top of the
			// next pass.
			if(i + 1 < phalanxWipe.items.Count)
			{
				phalanxWipe.items[i+1].transform.localScale = Vector3.one*0.001f;
				iTween.ScaleTo(phalanxWipe.items[i+1].gameObject,Vector3.one,0.4f);
			}
		}

		otherContainer.gameObject.SetActive(true);
		// Reparenting into the run grid makes the extra-reward block scroll with the entries; it
		// is then placed at x 161, just under the last entry.
		otherContainer.transform.parent = phalanxWipe.transform;
		otherContainer.transform.localScale =Vector3.one*0.001f;
		iTween.ScaleTo(otherContainer.gameObject,Vector3.one,0.4f);
		if(phalanxWipe.items.Count != 0)
		{
			otherContainer.transform.localPosition = new Vector3(
				x: 161,
				y:phalanxWipe.items[phalanxWipe.items.Count -1].transform.localPosition.y-Pool.GetComponent<WipeItem>(phalanxWipe.items[phalanxWipe.items.Count -1]).backgroundSprite.height - BLANK,
				z:phalanxWipe.items[phalanxWipe.items.Count -1].transform.localPosition.z);
		}
		// The completion stamp shrinks from triple size to normal.
		imgWipeComplete.transform.localScale = Vector3.one *3;
		iTween.ScaleTo(imgWipeComplete.gameObject,Vector3.one,0.4f);
		// Centring is switched off so the user can scroll freely once the animation ends.
		uiCenterOnChild.enabled = false;
		btnClose.gameObject.SetActive(true);
		yield return new WaitForSeconds(1);
		uiScrollView.restrictWithinPanel = true;
		// Each shop flag is cleared before its alert opens, so each prompt appears once. The three
		// checks are independent, so up to three alerts can open.
		if(MysteryShopTimeManager.Instance.FindMysteryShop)
		{
			MysteryShopTimeManager.Instance.FindMysteryShop = false;
			Pool.GetUI<Alert>("GUI_Alert", true).SetAlertInfo(OTManager.Get("copy_whether_go_to_mysteryshop"),()=>{
				PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_SHOP",ShopCommodity.ShopType.MYSTERY);
			},null);
		}
		if(MysteryShopTimeManager.Instance.FindBlackShop)
		{
			MysteryShopTimeManager.Instance.FindBlackShop = false;
			Pool.GetUI<Alert>("GUI_Alert", true).SetAlertInfo(OTManager.Get("activity_whether_go_to_blackshop"),()=>{
				PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_SHOP",ShopCommodity.ShopType.BLACK);
			},null);
		}
		if(MysteryShopTimeManager.Instance.FindInterstellarLottery)
		{
			MysteryShopTimeManager.Instance.FindInterstellarLottery = false;
			Pool.GetUI<Alert>("GUI_Alert", true).SetAlertInfo(OTManager.Get("activity_whether_go_to_interstellar"),()=>{
				PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_INTERSTELLAR_LOTTERY");
			},null);
		}
	}
}
