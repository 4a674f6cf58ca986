/*
 * Runs the forging chain: a list of goods entities whose last entry is the item currently being
 * forged. Push appends an entry and Pop truncates the list, and both redraw through UpdateContent.
 * UpdateContent refreshes the last four chain slots, the current slot, either the materials or the
 * drop dungeons, and the cost. The forge button runs its checks, sends STRENGTHEN_FORGE and locks
 * itself until a success or failure event arrives. On success the materials animate and the chain
 * steps back one entry. _Init subscribes to player and forging events, and _Dispose unsubscribes
 * them and empties the chain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Basic.Managers;

public class ForgingPanelReal : Panel
{
	/// <summary>
	/// Cached layout component, filled on first use by the _layout getter.
	/// </summary>
	Layout_ForgingPanelReal _mLayout;

	/// <summary>
	/// Cached slot component, filled on first use by the nowForgingItemSlot getter.
	/// </summary>
	public EquipmentItemSlot _nowForgingItemSlot;

	/// <summary>
	/// The material count last drawn. Its value minus one indexes the dashed line that _Dispose
	/// hides.
	/// </summary>
	private int _kindsOfMaterials;

	private string _heroLevelNotEnough;
	private string _heroGradeNotEnough;
	private string _materialNotEnough;

	//防止锻造还没回复的时候点击按钮而造成的显示错误
	private bool _isWaitingForResult;

	/// <summary>
	/// Forging path in order; the last element is the item shown and forged.
	/// </summary>
	private List<GoodsEntity> _forgingEquipmentList = new List<GoodsEntity>();

	public delegate void StopFxHandler();

	/// <summary>
	/// Static event raised by every instance's _Init when it has subscribers.
	/// </summary>
	public static event StopFxHandler StopFxEvent;

	//--顶部属性标签
	Layout_ForgingPanelReal _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_ForgingPanelReal>();
			}
			return _mLayout;
		}
	}

	public UISprite backgroundSprite
	{
		get
		{
			return _layout.backgroundSprite;
		}
	}

	public UIButton forgingBtn
	{
		get
		{
			return _layout.forgingBtn;
		}
	}

	public UILabel forgingBtnLabel
	{
		get
		{
			return _layout.forgingBtnLabel;
		}
	}

	public UILabel forgingEquipmentName
	{
		get
		{
			return _layout.forgingEquipmentName;
		}
	}

	public UILabel costLabel
	{
		get
		{
			return _layout.costLabel;
		}
	}

	public UIButton closeBtn
	{
		get
		{
			return _layout.closeBtn;
		}
	}

	public GameObject[] lines
	{
		get
		{
			return _layout.lines;
		}
	}

	public int materialsSpace
	{
		get
		{
			return _layout.materialsSpace;
		}
	}

	public UISprite nowForgingItemSprite
	{
		get
		{
			return _layout.nowForgingItemSprite;
		}
	}

	public PhalanxBox forgingChain
	{
		get
		{
			return _layout.forgingChain;
		}
	}

	public GameObject goDropSection
	{
		get
		{
			return _layout.goDropSection;
		}
	}

	public GameObject goForgingSection
	{
		get
		{
			return _layout.goForgingSection;
		}
	}

	public Phalanx dungepnPhalanx
	{
		get
		{
			return _layout.dungepnPhalanx;
		}
	}

	public UIScrollView dungeonScrollView
	{
		get
		{
			return _layout.dungeonScrollView;
		}
	}

	public UILabel show
	{
		get
		{
			return _layout.show;
		}
	}
	public EquipmentItemSlot nowForgingItemSlot
	{
		get
		{
			if (_nowForgingItemSlot == null)
			{
				// Fetched through Pool from the layout's slot object and kept for later calls.
				_nowForgingItemSlot = Pool.GetComponent<EquipmentItemSlot>(_layout.nowForgingItemSlot);
			}
			return _nowForgingItemSlot;
		}
	}

	public Phalanx materialItemsPhalanx
	{
		get
		{
			return _layout.materialItemsPhalanx;
		}
	}

	public string lackColor
	{
		get
		{
			return _layout.lackColor;
		}
	}

	public float animationDuration
	{
		get
		{
			return _layout.animationDuration;
		}
	}

	public List<GoodsEntity> forgingEquipmentList
	{
		get
		{
			return _forgingEquipmentList;
		}
		private set
		{
			_forgingEquipmentList = value;
		}
	}

	public float width
	{
		get
		{
			return _layout.backgroundSprite.width;
		}
	}

	/// <summary>
	/// 压到锻造链上（此时是不将物品拿走的；在确定锻造后在拿走物品。Pop有返回操作，不进行物品操作）
	/// </summary>
	/// <param name="tplId"></param>
	/// <param name="pos"></param>
	public void Push(int tplId, int pos)
	{
		// Resolves a goods id with GetEquipmentGoodsId, then pushes it.
		Push(ItemManager.instance.GetEquipmentGoodsId(tplId, pos));
	}

	public void Push(int goodsId)
	{
		// The new entity becomes the last element, and UpdateContent redraws everything from it.
		forgingEquipmentList.Add(ItemManager.instance.GetGoodsEntity(goodsId));
		UpdateContent();
	}

	/// <summary>
	/// 弹出锻造链上（此时也是不将物品还回去的，取消锻造操作）
	/// </summary>
	/// <param name="index"> 从0开始，从index之后的都会弹出</param>
	public void Pop(int index)
	{
		// The list shrinks only when it holds more than one entry, so the first entry is never
		// removed. For example, Count 5 and index 1 gives RemoveRange(2, 3) and leaves 2 entries;
		// index Count-1 removes nothing.
		if (forgingEquipmentList.Count > 1)
		{
			// 将所有index之后的都弹出
			forgingEquipmentList.RemoveRange(index + 1, forgingEquipmentList.Count - index - 1);
			UpdateContent();
		}

		Log.Debug("Pop index: " + index);
		Log.Debug("after pop, Count:" + forgingEquipmentList.Count);
	}

	// 移动
	public void Move(float d, Vector3 v)
	{

		TweenPosition.Begin(this.gameObject, d, v);
	}

	protected override void _Init()
	{
		base._Init();
		_heroLevelNotEnough = OTManager.Get("forging_hero_level_not_enough");
        _heroGradeNotEnough = OTManager.Get("forging_hero_grade_not_enough");
		_materialNotEnough = OTManager.Get("forging_material_not_enough");

		// UPDATE_PLAYER refreshes the cost label. The two forging events end the wait started by
		// the forge button.
		EventManager.instance.AddEventListener<System.Action>(PlayerManager.instance,"UPDATE_PLAYER", _UpdateCost);
		EventManager.instance.AddEventListener<System.Action>(ItemManager.instance,"STRENGTHEN_EQUIPMENT_FORGING_SUCCESS", _OnForgingComplete);
		EventManager.instance.AddEventListener<System.Action>(ItemManager.instance,"STRENGTHEN_EQUIPMENT_FORGING_FAILED", _OnForgingFailed);
		
		if (StopFxEvent != null)
		{
			StopFxEvent();
		}
		
		_RegisterButtonEvents();
	}

	protected override void _Dispose()
	{

		EventManager.instance.RemoveEventListener<System.Action>(PlayerManager.instance,"UPDATE_PLAYER", _UpdateCost);
		EventManager.instance.RemoveEventListener<System.Action>(ItemManager.instance,"STRENGTHEN_EQUIPMENT_FORGING_SUCCESS", _OnForgingComplete);
        EventManager.instance.RemoveEventListener<System.Action>(ItemManager.instance,"STRENGTHEN_EQUIPMENT_FORGING_FAILED", _OnForgingFailed);
		_RemoveButtonEvents();

		// Hides the dashed line that _UpdateMaterials turned on for the last material count.
		if (_kindsOfMaterials > 0)
		{
			lines[_kindsOfMaterials - 1].SetActive(false);
		}

		// A new list makes the next open start with an empty chain. Clearing the flag means a
		// reply that never arrived cannot keep the button locked.
		_forgingEquipmentList = new List<GoodsEntity>();
		_isWaitingForResult=false;
        base._Dispose();
	}


	void _OnForgingComplete()
	{
		// 碎片飞回来动画
		foreach (GameObject gp in materialItemsPhalanx.items)
		{
			// Each material slot plays its return move over animationDuration before the chain
			// steps back.
			gp.GetComponent<StrengthenMaterialSlot>().Move(animationDuration);
		}
		StartCoroutine("afterAnimation");
	}

	IEnumerator afterAnimation()
	{
		yield return new WaitForSeconds(animationDuration);
		// After the animation it steps back one entry without closing, and only then unlocks the
		// button.
		return_last(false);
		_isWaitingForResult = false;
	}

	void _OnForgingFailed()
	{
		// Failure only unlocks the button; the chain stays as it was.
		_isWaitingForResult = false;
	}


	//--按钮响应
	void _OnClickCloseBtn(GameObject go)   //关闭按钮的事件
	{
		Audio.PlayClickClose();

		PureMVC.Patterns.Facade.Instance.SendNotification("STRENGTHEN_HIDE_FORGING_PANEL_REAL");
	}

	public void OnClickforegingBtn()
	{
		_OnClickForgingBtn(forgingBtn.gameObject);
	}

	public void return_last(bool ifClose = true)
	{
		// Drops the last entry: for example, Count 3 calls Pop(1), which removes index 2. With a
		// single entry it closes the panel unless ifClose is false.
		if (forgingEquipmentList.Count > 1)
		{
			Pop(forgingEquipmentList.Count - 2);
		}
		else if (ifClose)
		{
			_OnClickCloseBtn(null);
		}	
	}

	void _OnClickForgingBtn(GameObject go)   //锻造按钮的事件
	{
		// The guards run in order: waiting for a reply, empty chain, not forgeable, coin,
		// materials.
		if (_isWaitingForResult)
		{
			return;
		}

		if (forgingEquipmentList.Count <= 0)
		{
			return;
		}

		// When the current item cannot be forged, the button label reads "return" and a click
		// steps back along the chain.
		if (!ItemManager.instance.IsForgingAble(nowForgingItemSlot.observedItem))
		{
			return_last();
			return;
		}

		if (!ItemManager.instance.IsForgingCostEnough(forgingEquipmentList[forgingEquipmentList.Count - 1]))
		{
			GameObject go1 = Pool.GetUI("GUI_Alert");
			// With too little coin an alert appears, and its callback opens the coin exchange UI.
			Pool.GetComponent<Alert>(go1).SetAlertInfo(OTManager.Get("gold_not_enough"), () => { GameObject go2 = Pool.GetUI("GUI_ExchangeCoin"); });
			return;
		}

		if (!ItemManager.instance.IsForgingMaterialsEnough(forgingEquipmentList[forgingEquipmentList.Count - 1]))
		{
			Hint.Show(this._materialNotEnough);
			return;
		}
		else
		{
			// 提交物品
			PureMVC.Patterns.Facade.Instance.SendNotification("STRENGTHEN_FORGE", forgingEquipmentList[forgingEquipmentList.Count - 1].id);

			// Stays true until the success or failure event, or _Dispose, clears it.
			_isWaitingForResult = true;
		}
	}

	void _RegisterButtonEvents()
	{
		Pool.GetComponent<UIEventListener>(forgingBtn).onClick += _OnClickForgingBtn;
	}

	void _RemoveButtonEvents()
	{
		Pool.GetComponent<UIEventListener>(forgingBtn).onClick -= _OnClickForgingBtn;
	}

	void _UpdateNowForgingItem()   //更新当前锻造栏
	{
		// 获取当前栏的物品信息
		int count = forgingEquipmentList.Count;
		// An empty chain leaves the slot and name untouched.
		if (count > 0)
		{
			if (nowForgingItemSlot == null)
			{
				Log.Error("nowForgingItemSlot have not set value.");
			}
			nowForgingItemSlot.Replace(forgingEquipmentList[forgingEquipmentList.Count - 1]);
			forgingEquipmentName.text = forgingEquipmentList[forgingEquipmentList.Count - 1].goods_name;
		}
	}

	void _HideAllLines()   //隐藏锻造材料虚线
	{
		foreach (GameObject go in lines)
		{
			go.SetActive(false);
		}
	}

	void _UpdateContent()   //更新锻造材料或者掉落
	{

		// Forgeable items show the materials and the forge label. Anything else shows where it
		// drops and the return label.
		if (ItemManager.instance.IsForgingAble(nowForgingItemSlot.observedItem))
		{
			_UpdateMaterials();
			goDropSection.SetActive(false);
			goForgingSection.SetActive(true);
			this.forgingBtnLabel.text = OTManager.Get("forging_forge");
		}
		else
		{
			goForgingSection.SetActive(false);
			goDropSection.SetActive(true);
			dungeonScrollView.ResetPosition();
			_UpdateDropContent();
			this.forgingBtnLabel.text = OTManager.Get("forging_return");
		}
	}

	void _UpdateDropContent()
	{
		// The hint is hidden first and shown again only when the item has no dungeons.
		show.gameObject.SetActive(false);

		int[] dungeons = ItemManager.instance.GetGoodsEntity(nowForgingItemSlot.observedItem.id).dungeon;
		if (dungeons.Length > 0)
		{
			dungepnPhalanx.gameObject.SetActive(true);
			show.gameObject.SetActive(false);
			dungepnPhalanx.Reset(dungeons.Length, 1, dungeons.Length);
			// Relies on Reset having made exactly dungeons.Length items, pairing each item with
			// one dungeon id.
			for (int i = 0; i < dungepnPhalanx.items.Count; i++)
			{
				Pool.GetComponent<GoodsFromItem>(dungepnPhalanx.items[i]).UpdateItem(dungeons[i]);
			}
		}
		else
		{
			dungepnPhalanx.gameObject.SetActive(false);
			show.gameObject.SetActive(true);
		}
	}

	void _UpdateMaterials()   //更新锻造材料
	{
		// 隐藏所有锻造虚线
		_HideAllLines();

		GoodsEntity goodsEntity = nowForgingItemSlot.observedItem;
		if (this.nowForgingItemSlot.observedItem != null)
		{
			GoodsSpec[] goodsInfoArr = goodsEntity.forgingMaterials;

			// 显示相应数量的虚线
			_kindsOfMaterials = goodsInfoArr.Length;
			if (_kindsOfMaterials > 0)
			{
				// There is one dashed line object for each material count, so 3 materials turn on
				// lines[2].
				lines[_kindsOfMaterials - 1].SetActive(true);

				float nowForgingItemSlotX = nowForgingItemSlot.transform.localPosition.x + nowForgingItemSprite.width / 2;
				float Space = materialsSpace * _kindsOfMaterials;   //材料占的空间（不算头尾另外的空间）
				float halfSpace = Space / 2;
				// Centres the materials under the slot. For example, slot x 0, sprite width 100,
				// spacing 80 and 3 kinds give a centre of 50, a span of 240 and positions -70, 10
				// and 90.
				float MaterialX = nowForgingItemSlotX - halfSpace;   //材料的起始位置
				materialItemsPhalanx.Reset(1, _kindsOfMaterials, _kindsOfMaterials);
				float OffsetX = 0;
				for (int i = 0; i < materialItemsPhalanx.items.Count; i++)
				{
					StrengthenMaterialSlot mater = Pool.GetComponent<StrengthenMaterialSlot>(materialItemsPhalanx.items[i]);
					mater.gameObject.transform.localPosition = new Vector3
					{
						x = MaterialX + OffsetX,
						y = materialItemsPhalanx.template.transform.localPosition.y,
						z = materialItemsPhalanx.template.transform.localPosition.z
					};
					OffsetX += materialsSpace;

					// 材料数量处理
					ItemGoods itemGoods = ItemManager.instance.GetGoods(goodsInfoArr[i].goodsId);
					// Owned materials are drawn from their ItemGoods with the required number.
					// Materials not owned are drawn from the id alone.
					if (itemGoods != null)
					{
						mater.Replace(ItemManager.instance.GetGoods(goodsInfoArr[i].goodsId), goodsInfoArr[i].num);
					}
					else
					{
						// 材料不存在
						mater.Replace(goodsInfoArr[i].goodsId, goodsInfoArr[i].num);
					}
				}
			}
		}
	}

	void _UpdateCost()
	{
		if (forgingEquipmentList.Count <= 0)
		{
			costLabel.text = string.Empty;
			return;
		}

		int cost = ItemManager.instance.GetForgingCost(forgingEquipmentList[forgingEquipmentList.Count - 1]);
		// A cost above the player's coins gets the lackColor prefix; for example, a cost of 500
		// with 300 coins.
		string color = cost > PlayerManager.me.playerCoin ? lackColor : string.Empty;
		costLabel.text = color + cost;
	}

	void _UpdateForgingChain()
	{
		// Shows at most four entries. With 6 entries the slots hold chain indices 2 to 5, and each
		// slot is given its real index.
		forgingChain.Reset(1, Mathf.Min(4, forgingEquipmentList.Count), Mathf.Min(4, forgingEquipmentList.Count));
		int index = Mathf.Max(0, forgingEquipmentList.Count - 4);
		int count = 0;
		while (index < forgingEquipmentList.Count)
		{
			Pool.GetComponent<ForgingChainSlot>(forgingChain.items[count]).UpdateContent(index, forgingEquipmentList[index]);
			index++;
			count++;
		}

		// Deselects the second-to-last slot and selects the last one, which marks the current
		// item.
		if (forgingEquipmentList.Count >= 2)
		{
			Pool.GetComponent<ForgingChainSlot>(forgingChain.items[forgingChain.items.Count - 2]).CancelSelecting();
		}
		Pool.GetComponent<ForgingChainSlot>(forgingChain.items[forgingChain.items.Count - 1]).MakeSelected();
	}

	public void UpdateContent()
	{
		// The order matters: the current slot must be replaced before _UpdateContent reads its
		// observedItem, and the cost is drawn last.
		_UpdateForgingChain();
		_UpdateNowForgingItem();
		_UpdateContent();
		_UpdateCost();
	}
}
