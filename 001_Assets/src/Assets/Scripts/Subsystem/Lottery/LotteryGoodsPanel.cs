/*
 * Shows the result of a lottery draw: it plays a chest effect, waits three seconds, then lays out
 * one grid cell per drawn item and reveals the cells in turn with staggered rotation and scale
 * animations. A drawn hero pauses the reveal until its hero panels close, and the stagger then
 * restarts from zero. The draw list and lottery id come from LotteryGoodsDownManager. The again
 * and enter buttons send PureMVC notifications to buy again or to close. The buttons and any
 * tutorial prompt appear only after the whole accumulated delay has passed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using PureMVC.Patterns;
using Basic.Managers;

public class LotteryGoodsPanel : Panel {
	private const string GOLDICON = "goldicon";
	/// <summary>
	/// Goods type that marks an item as a hero, which sends it down the hero reveal path instead of
	/// a plain card.
	/// </summary>
	private const int HERO_TYPE = 6;
	/// <summary>
	/// A draw with more items than this is split across rows instead of a single row.
	/// </summary>
	private const int MAX_COL_NUM = 5;
	private Layout_LotteryGoodsPanel _mLayout;
	/// <summary>
	/// Read from LotteryGoodsDownManager in _UpdateLotteryGoods and cast to LotteryType for the
	/// cost lookup, so it stays 0 until the three-second delay has passed.
	/// </summary>
	private int _iLotteryGoodsId;
	/// <summary>
	/// Pooled chest effect. It follows the panel's enable state, is hidden while hero panels are
	/// open and is recycled in _Dispose.
	/// </summary>
	private GameObject m_ObjBox;
	/// <summary>
	/// Running start offset in seconds for each card's animation. It grows by 0.15 per item, resets
	/// to 0 after a hero's panels close, and gets a final 0.5 before the buttons appear.
	/// </summary>
	private float m_fShowDelayTime;
	private List<LotteryGoodsItem> m_ItemList;
	private List<NetProtocol.lotteryItem> _downGoodsList;
	/// <summary>
	/// Goods entries kept index-for-index with _downGoodsList.
	/// </summary>
	private List<GoodsEntity> m_ItemGoods;
	private List<HeroData> m_NewHeroList;
	private GameObject againCost;
	/// <summary>
	/// Enter button position captured in _Init, so it can be restored after being centred for
	/// equipment lotteries.
	/// </summary>
	private Vector3 _btnEnterPos;
	
	private Layout_LotteryGoodsPanel _layout
	{
		get
		{
			if (this._mLayout == null)
			{
				this._mLayout = base.GetComponent<Layout_LotteryGoodsPanel>();
			}
			return this._mLayout;
		}
	}

	public PhalanxBox m_GoodsBox
	{
		get
		{
			return this._layout.m_GoodsBox;
		}
	}

	public Vector2 m_Vec2InitPosition
	{
		get
		{
			return this._layout.m_Vec2InitPosition;
		}
	}

	public Vector2 m_Vec2Spacing
	{
		get
		{
			return this._layout.m_Vec2Spacing;
		}
	}

	public UIButton m_btnEnter
	{
		get
		{
			return this._layout.m_btnEnter;
		}
	}

	public UIButton m_btnAgain
	{
		get
		{
			return this._layout.m_btnAgain;
		}
	}

	public UILabel Againtext
	{
		get
		{
			return this._layout.Againtext;
		}
	}

	public UISprite m_spCostIcon
	{
		get
		{
			return this._layout.m_spCostIcon;
		}
	}

	public UILabel m_labCostNum
	{
		get
		{
			return this._layout.m_labCostNum;
		}
	}

	public UISprite m_backGround
	{
		get
		{
			return this._layout.m_backGround;
		}
	}

	public Vector3 vec3BoxPosition
	{
		get
		{
			return this._layout.vec3BoxPosition;
		}
	}

	public Vector3 vec3BoxScale
	{
		get
		{
			return this._layout.vec3BoxScale;
		}
	}

	public float fBoxMoveDurationTime
	{
		get
		{
			return this._layout.fBoxMoveDurationTime;
		}
	}

	public float fBoxScaleDurationTime
	{
		get
		{
			return this._layout.fBoxScaleDurationTime;
		}
	}

	public GameObject m_objAllButton
	{
		get
		{
			return this._layout.m_objAllButton;
		}
	}
	
	/// <summary>
	/// m_ObjBox is still null on the first enable, before _Init has fetched it, so the check skips
	/// it then.
	/// </summary>
	protected void OnEnable()
	{
		base.OnEnable();
		if( m_ObjBox != null )
		{
			m_ObjBox.SetActive( true );
		}
	}
	
	protected override void _Init()
	{
		if( null == againCost )
		{
			againCost = UIUtil.GetChildByName<Transform>( gameObject, "AgainCost", true ).gameObject;
		}
		_btnEnterPos = m_btnEnter.gameObject.transform.localPosition;

		int lotteryId = LotteryGoodsDownManager.Instance.LotteryId;
		// Lottery ids 1 and 2 get the bronze chest effect, and every other id gets the gold one.
		string objName = lotteryId == 1 || lotteryId == 2 ? "FX_Lottery_bronze" : "FX_Lottery_gold";
		
		m_ObjBox = Pool.GetUI( objName );
		
		TweenPosition.Begin( m_ObjBox, fBoxMoveDurationTime, vec3BoxPosition );
		TweenScale.Begin( m_ObjBox, fBoxScaleDurationTime, vec3BoxScale );
		SkeletonAnimation _skeletonAnimation = m_ObjBox.GetComponentInChildren<SkeletonAnimation>();
		// Resets the skeleton so a reused pooled chest plays its animation from the start.
		_skeletonAnimation.Reset();
		
		Vector2 backGroundSize = _GetMaxSize () + _maskOffset;
		m_backGround.width = (int)backGroundSize.x;
		m_backGround.height = (int)backGroundSize.y;
		
		// These subscriptions are removed in _Dispose, and the two must stay paired or a reused
		// panel would fire each click more than once.
		Pool.GetComponent<UIEventListener>( m_btnEnter ).onClick += _OnClickEnter;
		Pool.GetComponent<UIEventListener>( m_btnAgain ).onClick += _OnClickAgain;
		
		// Buttons stay hidden until _DelayShowAllButton reveals them.
		m_objAllButton.SetActive( false );
	
		m_fShowDelayTime = 0.0f;
		
		StartCoroutine( Show() );
	}
	
	IEnumerator Show()
	{
		// Gives the chest effect three seconds before the grid is built.
		yield return new WaitForSeconds( 3 );
		_UpdateLotteryGoods();	
	}

	protected override void _Dispose ()
	{
		Pool.GetComponent<UIEventListener>( m_btnEnter ).onClick -= _OnClickEnter;
		Pool.GetComponent<UIEventListener>( m_btnAgain ).onClick -= _OnClickAgain;
		m_GoodsBox.Reset( 0, 0, 0 );
		Pool.Recycle( m_ObjBox );
	}
	
	/// <summary>
	/// costType 1 is checked against coins and 5 against diamonds, and any other cost type skips
	/// the funds check. When funds suffice, the lottery id is sent to buy again.
	/// </summary>
	private void _OnClickAgain( GameObject go )
	{
		LotteryGoodsTplItem lotteryGoodsEntity = LotteryGoodsManager.Instance.GetLotteryGoodsByType( (LotteryType)_iLotteryGoodsId );
		if( null == lotteryGoodsEntity )
		{
			Log.Error( "No find the lottery goods by ID : " + _iLotteryGoodsId );	
		}
		
		switch( lotteryGoodsEntity.costType )
		{
		case 1 :
			if( PlayerManager.me.playerCoin < lotteryGoodsEntity.costNum )
			{
				Pool.GetUI<Alert>( "GUI_Alert", true ).ShowMoneyNotEnough( string.Empty );
				return;
			}
			break;
		case 5 :
			if( PlayerManager.me.playerDiamond < lotteryGoodsEntity.costNum )
			{
				Pool.GetUI<Alert>( "GUI_Alert", true ).ShowDiamondNotEnough( string.Empty );
				return;
			}
			break;
		}
		
		Facade.Instance.SendNotification( "BUY_LOTTERY_GOODS_AGAIN", _iLotteryGoodsId );
	}
	
	private void _OnClickEnter( GameObject go )
	{
		Audio.PlayClip( "Close" );
		Facade.Instance.SendNotification( "HIDE_LOTTERYGOODS" );
	}
	
	private void _UpdateLotteryGoods()
	{
		_downGoodsList = LotteryGoodsDownManager.Instance.downGoodsList;
		_iLotteryGoodsId = LotteryGoodsDownManager.Instance.LotteryId;

		int maxItemNum = _downGoodsList.Count;
		
		// Ten or more items select the ten-draw label, and anything fewer selects the single-draw
		// label.
		if (maxItemNum >= 10) {
			Againtext.text = OTManager.Get ("lottery_time_ten_count");
		} else {
			Againtext.text = OTManager.Get ("lottery_time_one_count");
		}
		
		m_ItemGoods = new List<GoodsEntity>();
	
		for( int i = 0; i < maxItemNum; i ++ )
		{
			GoodsEntity temp = ItemManager.instance.GetGoodsEntity( _downGoodsList[i].goodid );
			m_ItemGoods.Add( temp );
		}
		
		LotteryGoodsTplItem lotteryGoodsEntity = LotteryGoodsManager.Instance.GetLotteryGoodsByType( (LotteryType)_iLotteryGoodsId );
		if( null == lotteryGoodsEntity )
		{
			Log.Error( "The Lottery Goods is null" );	
		}
		switch( lotteryGoodsEntity.costType )
		{
		case 1 :
			m_spCostIcon.spriteName = GOLDICON;
			break;
		case 5 :
			m_spCostIcon.spriteName = "Diamond_Single";
			break;
		}
		m_labCostNum.text = lotteryGoodsEntity.costNum.ToString();

		// Grid shape, for example 10 items give (10+1)/2 = 5 columns and (10-1)/5+1 = 2 rows,
		// while 3 items give 3 columns and 1 row.
		int maxColNum;
		if( maxItemNum > MAX_COL_NUM )
		{
			maxColNum = ( maxItemNum + 1 ) / 2;
		}
		else
		{
			maxColNum = maxItemNum;	
		}
		
		int maxRowNum = ( maxItemNum - 1 ) / MAX_COL_NUM + 1;
		
		// Half the grid's extent is subtracted from the start position to centre it. With 5
		// columns and 2 rows that is 2 x spacing.x and 0.5 x spacing.y.
		float fAddPositionX = ( maxColNum - 1 ) / 2.0f * m_Vec2Spacing.x;
		float fAddPositionY = ( maxRowNum - 1 ) / 2.0f * m_Vec2Spacing.y;
		
		m_GoodsBox.Reset( maxRowNum, maxColNum, maxItemNum );
		Vector2 initPosition = m_Vec2InitPosition;
		initPosition.x -= fAddPositionX;
		initPosition.y -= fAddPositionY;
		m_GoodsBox.ResetPosition( initPosition, m_Vec2Spacing );
	
		// Every cell starts hidden, and _ShowLotteryGoods activates each one as its reveal begins.
		for( int i = 0; i < maxItemNum; i ++ )
		{
			m_GoodsBox.items[i].SetActive( false );	
		}
		
		// The coroutine is stopped and started by name, so a repeat draw replaces any reveal still
		// running instead of running two at once.
		StopCoroutine( "_ShowLotteryGoods" );
		StartCoroutine( "_ShowLotteryGoods" );
	}
	
	IEnumerator _ShowLotteryGoods()
	{
		yield return null;
		
		int MaxItemNum = _downGoodsList.Count;
		m_fShowDelayTime = 0.0f;
		
		m_ItemList = new List<LotteryGoodsItem>();
		m_NewHeroList = new List<HeroData>();
	
		// Each card's rotation starts at the current offset from the chest's position, and its
		// scale starts once the rotation's maximum time has passed. Three plain items therefore
		// start at 0, 0.15 and 0.30 seconds.
		for( int i = 0; i < MaxItemNum; ++ i )
		{
			m_GoodsBox.items[i].SetActive( true );
			
			Pool.GetComponent<LotteryScale>( m_GoodsBox.items[i] );
			Pool.GetComponent<LotteryRotation>( m_GoodsBox.items[i] );
			LotteryGoodsItem _lotteryItemScript = Pool.GetComponent<LotteryGoodsItem>( m_GoodsBox.items[i] );
			
			_lotteryItemScript.ItemData = _downGoodsList[i];
			m_ItemList.Add(_lotteryItemScript);
			//如果是英雄之外的物品
			if( m_ItemGoods[i].type != HERO_TYPE )
			{
				_lotteryItemScript.m_LotteryRotationScript.enabled = true;
				_lotteryItemScript.m_LotteryRotationScript.Init( m_ObjBox.transform.localPosition, m_fShowDelayTime );
				_lotteryItemScript.m_LotteryScaleScript.enabled = true;
				_lotteryItemScript.m_LotteryScaleScript.Init( _lotteryItemScript.iScaleTimes, m_fShowDelayTime + _lotteryItemScript.m_LotteryRotationScript.fMaxRotationTime );
				
				_lotteryItemScript.ShowHeroToStone = false;
				_lotteryItemScript.ShowDetail( false );

			}
			else
			{
				// An already owned hero is shown as soul stones. The stone count comes from the
				// star level, which is derived from the hero's birthSoulStone.
				if( LotteryGoodsDownManager.Instance.IsInOldTeam( m_ItemGoods[i].subtype ) )
				{
					HeroData heroData = HeroManager.instance.GetAllHeroByPetid( m_ItemGoods[i].subtype );
					int starLevel = HeroManager.instance.GetStarLevelByBirthSoulStone( heroData.birthSoulStone );
					int stoneNum = HeroToStoneManager.Instance.GetStoneNumByStarLevel( starLevel );
					
					if( stoneNum == -1 )
					{
						Log.Error( "Get the stone num is error !!!" );
					}
					_lotteryItemScript.SetHeroToStone( OTManager.Get("lottery_change_to_soulstone", stoneNum.ToString() ) );
					_lotteryItemScript.ShowHeroToStone = true;
					
					_lotteryItemScript.m_LotteryRotationScript.enabled = true;
					_lotteryItemScript.m_LotteryRotationScript.Init( m_ObjBox.transform.localPosition, m_fShowDelayTime );
					_lotteryItemScript.m_LotteryScaleScript.enabled = true;
					_lotteryItemScript.m_LotteryScaleScript.Init( _lotteryItemScript.iScaleTimes, m_fShowDelayTime + _lotteryItemScript.m_LotteryRotationScript.fMaxRotationTime );
					
					_lotteryItemScript.ShowDetail( false );
										
					// Waits out the current offset so this card animates first, then blocks until
					// the hero panels close. The offset then restarts at 0, so the next card
					// begins 0.15 seconds later.
					yield return new WaitForSeconds( m_fShowDelayTime );
					yield return StartCoroutine(_ShowHero( false, heroData.tplID, starLevel, stoneNum, true ) );
					
					m_fShowDelayTime = 0.0f;
				}
				else
				{
					// The new hero is recorded as owned, so a second copy later in the same draw
					// takes the soul-stone path.
					LotteryGoodsDownManager.Instance.oldHeroTeam.Add( m_ItemGoods[i].subtype );
					
					_lotteryItemScript.m_LotteryRotationScript.enabled = true;
					_lotteryItemScript.m_LotteryRotationScript.Init( m_ObjBox.transform.localPosition, m_fShowDelayTime );
					_lotteryItemScript.m_LotteryScaleScript.enabled = true;
					_lotteryItemScript.m_LotteryScaleScript.Init( _lotteryItemScript.iScaleTimes, m_fShowDelayTime + _lotteryItemScript.m_LotteryRotationScript.fMaxRotationTime );
					
					_lotteryItemScript.ShowDetail( false );
					
					yield return new WaitForSeconds( m_fShowDelayTime );
					yield return StartCoroutine(_ShowHero( true, m_ItemGoods[i].subtype, 0, 0, true    ) );
					m_fShowDelayTime = 0.0f;
				}
			}
		
			m_fShowDelayTime += 0.15f;
		}
		
		m_fShowDelayTime += 0.5f;

		// This waits the final m_fShowDelayTime before showing the buttons and item details.
		StartCoroutine( _DelayShowAllButton() );		
	}
	
	/// <summary>
	/// Hides the chest and builds the panel text: two lines for an owned hero, and one line for a
	/// new hero unless it is a guide hero. After the hero loads, the get-hero panel opens the
	/// animation panel, and that panel's callback clears the captured showNewHeroPanel flag. The
	/// loop polls that flag every popOutTime, so a caller passing false does not wait.
	/// </summary>
	private IEnumerator _ShowHero( bool isNewHero, int heroTplId, int starLevel, int stoneNum, bool showNewHeroPanel )
	{
		m_ObjBox.SetActive(false);
		HeroData heroData = HeroManager.instance.GetAllHeroByPetid( heroTplId );
		
		string info = string.Empty;
		
		if( !isNewHero )
		{
			info += OTManager.Get( "lottery_get_single_old_hero", heroData.name );
			info += "\n";
			info += OTManager.Get( "lottery_hero_star_to_soul_stone", starLevel.ToString(), stoneNum.ToString() );
		}
		else
		{
			if( !LotteryGoodsDownManager.Instance.IsGuideHero(heroData.tplID) )
			{
				info += OTManager.Get( "lottery_get_single_new_hero", heroData.name );
				m_NewHeroList.Add( heroData );
			}
		}
		
	    VersionHelper.instance.LoadHero( heroTplId, () => 
	    {
			Pool.GetUI("GUI_GetNewHeroPanel").GetComponent<GetNewHeroPanel>().UpdateGetNewHeroPanel( heroTplId,info, () => 
	        {
				Pool.GetUI("GUI_NewHeroAnimationPanel").GetComponent<NewHeroAnimationPanel>().SetHeroInfo( heroTplId, () => 
	            {
					showNewHeroPanel = false;
				} );
			} );
		} );

        while ( showNewHeroPanel )
        {
            yield return new WaitForSeconds( popOutTime );
        }
		m_ObjBox.SetActive(true);
		yield return null;
	}
	
	private IEnumerator _DelayShowAllButton()
	{
		yield return new WaitForSeconds( m_fShowDelayTime );
		// LOTTERY_GOODS is prompted first, and LOTTERY_GOODS_AGAIN only once the first is passed,
		// both at step 3.
		if (!GuideModule.IsToturialPassed (ToturialType.LOTTERY_GOODS)) {
			Facade.Instance.SendNotification ("SHOW_TOTURIAL", new object[]{ ToturialType.LOTTERY_GOODS, 3 });
		} else if (!GuideModule.IsToturialPassed (ToturialType.LOTTERY_GOODS_AGAIN)) {
			Facade.Instance.SendNotification ("SHOW_TOTURIAL", new object[]{ ToturialType.LOTTERY_GOODS_AGAIN, 3 });
		}
		// Finds the template whose id equals the lottery id. An EQUIP superType hides the again
		// button and its cost and moves the enter button to x = 0, while other types restore the
		// original layout.
		int type = System.Array.Find (TPLManager.instance.lotteryGoodsTplItems, delegate(LotteryGoodsTplItem p) {
			return p.id == LotteryGoodsDownManager.Instance.LotteryId;
		}).superType;
		if (type == (int)LotteryType.EQUIP) {
			m_objAllButton.SetActive (true);
			m_btnAgain.gameObject.SetActive (false);
			againCost.SetActive (false);
			m_btnEnter.gameObject.transform.localPosition = new Vector3 (0f, _btnEnterPos.y);
		} else {
			m_objAllButton.SetActive (true);
			againCost.SetActive (true);
			m_btnAgain.gameObject.SetActive (true);
			m_btnEnter.gameObject.transform.localPosition = _btnEnterPos;
		}

		// Details on every card are shown only after all animations and the delay have finished.
		foreach (LotteryGoodsItem it in m_ItemList) {
			it.ShowDetail(true);
		}
	}
	
	protected void OnDisable()
	{
		base.OnDisable();
		// Hides the chest along with the panel, and OnEnable shows it again.
		if( m_ObjBox != null )
		{
			m_ObjBox.SetActive( false );
		}
	}
}
