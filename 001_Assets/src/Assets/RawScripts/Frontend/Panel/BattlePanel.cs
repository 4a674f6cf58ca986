/*
 * Shows the story-stage chapters as a horizontally scrolled list of chapter items, in either
 * normal or elite mode. GetCurrentChapter (LATEST mode) and GotoChapter (FIX mode, aimed at one
 * turn) set the chapter state and refresh the border, the mode buttons and the paging buttons.
 * They then rebuild the list through UpdateContent and _BuildChapterLayout, which centres the
 * requested chapter. The paging buttons and the centring callback keep _chapterIndex, the title
 * and the guide arrows in step. Before a new navigation, and in Store, a snapshot of the panel
 * state is pushed onto _battlePanelInfos; Revert pops snapshots and replays them without pushing
 * again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using NetProtocol;

/// <summary>
/// 剧情关卡选择界面
/// </summary>
public class BattlePanel : Panel
{
	/// <summary>
	/// LATEST is set by GetCurrentChapter and FIX by GotoChapter. NONE means no navigation has
	/// happened yet, and while it holds no snapshot is pushed. Revert(info) replays LATEST by dota
	/// type and every other value by turnId.
	/// </summary>
	public enum PanelType
	{
		LATEST = 1,
		FIX = 2,
		NONE = 3
	}
	private Layout_BattlePanel _mLayout;
	/// <summary>
	/// Fetches the Layout_BattlePanel on the same GameObject on first use and caches it. Every
	/// public view property reads through it.
	/// </summary>
	private Layout_BattlePanel _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_BattlePanel>();
			}
			return _mLayout;
		}
	}

	/// <summary>
	/// Set in Store from whether the entered turn has star &gt; 0, then saved in snapshots and
	/// restored by Revert.
	/// </summary>
	private bool _isPassed = false;						// 表示的是透过BattlePanel这个界面向下走
	private bool _isPlaying = false;					// 播放剧情或离开剧情的状态
	private bool _ifShowArrow = false;					// 标识是否前后面是否显示箭头

	/* 表示的是点击武将上阵后的界面 */
	public GameObject goArrow		{get {return _layout.goArrow;}}		// 箭头
	public GameObject goFinger		{get {return _layout.goFinger;}}	// 手指

	/// <summary>
	/// Position of the centred chapter in chaptersPhalanx.items. It stays -1 until the first build,
	/// and _BuildChapterLayout treats -1 as 0 when computing its scroll offset.
	/// </summary>
	private int _chapterIndex = -1;
	public AsynPhalanx chaptersPhalanx		{get {return _layout.chaptersPhalanx;}}
	public UIScrollView scrollView 			{get {return _layout.scrollView;}}
	public bool ifShowArrow
	{
		get{ return _ifShowArrow;}
		set{ _ifShowArrow = value;}
	}

	private Config.BookChapter						_bookChapter;						// 章节的数据
	private List<Config.BookChapter> 				_chapters;							// 某个类型下的所有章节数据

	private int 					_nowChapterId;			
	/// <summary>
	/// Used as a stack: the last element is the newest snapshot, and Revert removes from the end.
	/// </summary>
	private List<BattlePanelInfo>	_battlePanelInfos = new List<BattlePanelInfo>();	// 边去掉边页面要记录的数据
	private PanelType 				_panelType = PanelType.NONE;						// 场景类型
	private BattleChapterPanel.ArrowType			_arrowType;							// 箭头类型
	private DotaType 								_dotaType;							// dota类型(普通or精英)
	/// <summary>
	/// Any navigation call overwrites this with its show argument, which defaults to null. Revert
	/// treats a null delegate the same as one that returns true.
	/// </summary>
	private IsShowAgain _isShowAgain = new IsShowAgain(
		delegate
		{
			return true;
		}
	);

	private int 					_turnId;								// 剧情大关ID
	private Turn_data 				_nowTurn;
	private int 					_lastTurnId;							// 最后解锁的那个剧情大关id

	public UIButton btnRight 			{get {return _layout.btnRight;}}	// 右切换按钮
	public UIButton btnLeft 			{get {return _layout.btnLeft;}}		// 左切换按钮
	public UIButton btnClose 			{get {return _layout.btnClose;}}	// 关闭按钮(战斗界面才会有的Close)
	public UIButton btnWebClose 		{get {return _layout.btnWebClose;}}	
	public UIButton btnNormal 			{get {return _layout.btnNormal;}}	// 普通按钮
	public UIButton btnElite 			{get {return _layout.btnElite;}}	// 精英按钮
	public UILabel labelTitle 			{get {return _layout.labelTitle;}}	// 标题
	public BookProxy proxy				{get { return PureMVC.Patterns.Facade.Instance.RetrieveProxy(BookProxy.NAME) as BookProxy;}}
	public Color highLightColor 		{get {return _layout.highLightColor;}}			// 高亮颜色
	public string normalBackgroundStr 	{get {return _layout.normalBackgroundStr;}}		// 普通底板
	public string eliteBackgroundStr 	{get {return _layout.eliteBackgroundStr;}}		// 精英底板
	public List<UISprite> backgroundSprite 
										{get {return _layout.backgroundSprite;}}		// 底板sprite
	public UISprite normalShining 		{get {return _layout.normalShining;}}			// 普通按钮发光
	public UISprite eliteShining 		{get {return _layout.eliteShining;}}			// 精英按钮发光			
	public GameObject goTitle 			{get {return _layout.goTitle;}}					// title

	/// <summary>
	/// Both close buttons share one handler. The centring callback drives _OnScrollViewCentered,
	/// and _Dispose must remove exactly this set of handlers.
	/// </summary>
	protected override void _Init()
	{
		btnClose.gameObject.SetActive(true);					// 显示返回按钮，关闭WEB按钮
		btnWebClose.gameObject.SetActive(false);				// 关闭WEB按钮
		
		ifShowArrow = false;

		Pool.GetComponent<UIEventListener>(btnRight).onClick += _OnClickBtnRight;
		Pool.GetComponent<UIEventListener>(btnLeft).onClick += _OnClickBtnLeft;
		Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickBtnClose;
		Pool.GetComponent<UIEventListener>(btnWebClose).onClick += _OnClickBtnClose;	
		Pool.GetComponent<UIEventListener>(btnNormal).onClick += _OnClickBtnNormal;
		Pool.GetComponent<UIEventListener>(btnElite).onClick += _OnClickBtnElite;

		UICenterOnChild centerOn = chaptersPhalanx.gameObject.GetComponent<UICenterOnChild>();
		centerOn.onFinished += _OnScrollViewCentered;

		ShowTitle();
	}

	/// <summary>
	/// Mirrors _Init, then empties the list and drops every snapshot. A later Revert therefore
	/// falls back to the current fields.
	/// </summary>
	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(btnRight).onClick -= _OnClickBtnRight;
		Pool.GetComponent<UIEventListener>(btnLeft).onClick -= _OnClickBtnLeft;
		Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickBtnClose;
		Pool.GetComponent<UIEventListener>(btnWebClose).onClick -= _OnClickBtnClose;
		Pool.GetComponent<UIEventListener>(btnNormal).onClick -= _OnClickBtnNormal;
		Pool.GetComponent<UIEventListener>(btnElite).onClick -= _OnClickBtnElite;
		UICenterOnChild centerOn = chaptersPhalanx.gameObject.GetComponent<UICenterOnChild>();
		centerOn.onFinished -= _OnScrollViewCentered;
		
		ClearContent();
		_battlePanelInfos.Clear();
	}

	/// <summary>
	/// Runs when UICenterOnChild finishes centring. IndexOf returns -1 if the centred object is not
	/// among the items, and Max clamps that to 0. The chapter and panel are then taken from the
	/// item actually centred, which corrects any index set early by the paging buttons.
	/// </summary>
	private void _OnScrollViewCentered()
	{
		_chapterIndex = Mathf.Max(0, chaptersPhalanx.items.IndexOf(scrollView.gameObject.GetComponentInChildren<UICenterOnChild>().centeredObject.gameObject));
		_bookChapter = chaptersPhalanx.items[_chapterIndex].GetComponent<BattleChapterItem>().data.chapter;
		_battleChapterPanel = chaptersPhalanx.items[_chapterIndex].GetComponentInChildren<BattleChapterPanel>();
		_AdjustPageState();
	}

	public void OnClickBtnClose()
	{
		_OnClickBtnClose(gameObject);
	}

	/* ------------按钮响应:关闭按钮/左右按钮 ------------*/
	private void _OnClickBtnClose(GameObject go)
	{
		Audio.PlayClickClose();
		PureMVC.Patterns.Facade.Instance.SendNotification("HIDE_BATTLE_PANEL");
	}

	/// <summary>
	/// At the first chapter nothing moves. Otherwise the guides are hidden and the index is
	/// decremented at once, without waiting for the centring to finish.
	/// </summary>
	private void _OnClickBtnLeft(GameObject go)
	{
		Audio.PlayClickOk();
		if(_chapterIndex <= 0)
		{
			return;
		}
		else
		{
			goArrow.SetActive(false);
			goFinger.SetActive(false);
			scrollView.gameObject.GetComponentInChildren<UICenterOnChild>().CenterOn(chaptersPhalanx.items[_chapterIndex-1].transform);
			_chapterIndex--;
		}
	}

	/// <summary>
	/// Moves only if a next item exists: with 3 items and index 2, 3 &gt; 3 is false and nothing
	/// happens.
	/// </summary>
	private void _OnClickBtnRight(GameObject go)
	{
		Audio.PlayClickOk();
		if(chaptersPhalanx.items.Count > (_chapterIndex + 1))
		{
			goArrow.SetActive(false);
			goFinger.SetActive(false);
			scrollView.gameObject.GetComponentInChildren<UICenterOnChild>().CenterOn(chaptersPhalanx.items[_chapterIndex + 1].transform);
			_chapterIndex++;
		}
	}



	/* ------------按钮响应:精英/普通切换按钮 ------------*/
	private void _OnClickBtnNormal(GameObject go)
	{
		// Mode switches do not rebuild the list here; they clear it and ask through a notification
		// for the panel to be shown again with the chosen type.
		Audio.PlayClickOk();
		ifShowArrow = false;
		ClearContent();
		PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_BATTLE_PANEL", DotaType.Normal);
	}

	private void _OnClickBtnElite(GameObject go)
	{
		Audio.PlayClickOk();
		ifShowArrow = false;
		ClearContent();
		PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_BATTLE_PANEL", DotaType.Elite);
	}


	/// <summary>
	/// Only stores the chapter; nothing on screen is refreshed.
	/// </summary>
	public void UpdateBattlePanel()
	{
		UpdateBattlePanel(_bookChapter);
	}

	// canvas调用PrefabManager调用来的
	public void UpdateBattlePanel(Config.BookChapter bookchapter)
	{
		_bookChapter = bookchapter;
	}
	
	
	/// <summary>
	/// 根据dota 类型 获取当前章节
	/// </summary>
	/// <param name="arrowType">Arrow type.</param>
	public void GetCurrentChapter(DotaType dotaType,BattleChapterPanel.ArrowType arrowType = BattleChapterPanel.ArrowType.ARROW,bool ifStore = true,IsShowAgain show = null)
	{
		// Resolves the chapter for the dota type through BookProxy, then uses the overload that
		// takes a chapter.
		GetCurrentChapter( proxy.GetCurrentChapter (dotaType) , arrowType , ifStore , show );
	}
	
	/// <summary>
	/// 获取最新未解锁的章节
	/// </summary>
	public void GetCurrentChapter(Config.BookChapter bookChapter , BattleChapterPanel.ArrowType arrowType = BattleChapterPanel.ArrowType.ARROW,bool ifStore = true,IsShowAgain show = null)
	{
		// A negative index means BookManager did not find the chapter, and the call then does
		// nothing.
		int chapterIndex = BookManager.instance.GetChapterIndex( bookChapter );
		if( chapterIndex >= 0 )
		{
			GetCurrentChapter( bookChapter , chapterIndex , arrowType , ifStore , show );
		}
	}

	public void GetCurrentChapter( Config.BookChapter bookchapter , int chapterIndex,BattleChapterPanel.ArrowType arrowType = BattleChapterPanel.ArrowType.ARROW,bool ifStore = true,IsShowAgain show = null)
	{
		// Saves the old state before it is overwritten, but only once a mode is set. Revert passes
		// ifStore false so that a replay does not push again.
		if( ifStore && _panelType != PanelType.NONE )
		{
			_AddBattlePanelInfo();
		}
		_bookChapter = bookchapter;
		_dotaType = bookchapter.type;
		labelTitle.text = _bookChapter.chapter.name;
		// _turnId is not changed here. It keeps the value from the last GotoChapter and is passed
		// on to the items and to snapshots.
		_isShowAgain = show;
		_arrowType = arrowType;
		_panelType = PanelType.LATEST;

		if(_panelType == PanelType.NONE) { _panelType = PanelType.LATEST; }
		_UpdateBorder();
		_UpdateNormalAndEliteBtnStatus();
		// Runs before UpdateContent, so it still sees the previous _chapterIndex and item count.
		// _OnScrollViewCentered corrects the buttons once centring ends.
		_UpdatePreAndNextBtnStatus();
		UpdateContent(_dotaType,chapterIndex);
	}

	// 调整左右侧键的状态
	private void _AdjustPageState()
	{
		labelTitle.text = chaptersPhalanx.items[_chapterIndex].GetComponent<BattleChapterItem>().data.chapter.chapter.name;
		_UpdatePreAndNextBtnStatus();
		// Neighbours get buildIndex values from 1 upward, so only an item left at 0 can show a
		// guide. For any other item the guides keep their current state.
		if(chaptersPhalanx.items[_chapterIndex].GetComponent<BattleChapterItem>().data.buildIndex == 0)
		{
			// An ARROW type shows goArrow, and any other type shows goFinger; each is gated on
			// ifShowArrow, and the other guide is hidden.
			if(_arrowType == BattleChapterPanel.ArrowType.ARROW || _arrowType == BattleChapterPanel.ArrowType.ARROW)
			{
				goArrow.SetActive(ifShowArrow);
				goFinger.SetActive(false);
			}
			else
			{
				goFinger.SetActive(ifShowArrow);
				goArrow.SetActive(false);
			}
		}
	}

	public void UpdateContent(DotaType type, int index)
	{
		// Skipped while the GameObject is inactive, which leaves _chapters and the built list as
		// they were.
		if(!gameObject.activeSelf) { return; }
		_dotaType = type;
		// index must be a valid position in this list, counted after the list is sorted by id.
		this._chapters = BookManager.instance.GetCanFightChapter(type);

		_BuildChapterLayout(index);
	}

	/// <summary>
	/// 构建Chapter布局
	/// </summary>
	/// <param name="newChapterIndex">New chapter index.</param>
	private void _BuildChapterLayout(int newChapterIndex)
	{
		// Sorts the same list in place through the chapters property, so _chapters[i] below
		// follows id order.
		chapters.Sort((Config.BookChapter c1,Config.BookChapter c2) => {return c1.id.CompareTo(c2.id); });
		BattleChapterItem.Data[] datas = new BattleChapterItem.Data[_chapters.Count];
		// Throws if newChapterIndex is outside [0, Count).
		datas[newChapterIndex] = new BattleChapterItem.Data()
		{
			arrowType = _arrowType,
			turnId = _turnId,
			chapterIndex = newChapterIndex,
			parent = this,
			chapter = _chapters[newChapterIndex]
		};
		// 前面
		for (int i = newChapterIndex - 1, offset = 1; i >= 0; --i)
		{
			// buildIndex is the distance from the target: with target 2, items 1 and 0 get 1 and
			// 2. After the target, items 3 and 4 likewise get 1 and 2.
			datas[i] = new BattleChapterItem.Data()
			{
				arrowType = _arrowType,
				turnId = _turnId,
				chapterIndex = i,
				parent = this,
				chapter = _chapters[i],
				buildIndex = offset ++,
			};

		}

		// 后面
		for (int i = newChapterIndex + 1, offset = 1; i < _chapters.Count; ++i)
		{
			datas[i] = new BattleChapterItem.Data()
			{
				arrowType = _arrowType,
				turnId = _turnId,
				chapterIndex = i,
				parent = this,
				chapter = _chapters[i],
				buildIndex = offset ++,
			};
		}

		chaptersPhalanx.Build<BattleChapterItem, BattleChapterItem.Data>(1, datas.Length, datas);
		float itemWidth = (chaptersPhalanx.spacing.x);
		// Shifts by the distance between the old and new index. For example, an old index of 1, a
		// new index of 3 and a spacing of 300 give (1-3)*300 = -600 before CenterOn runs.
		float diffx = (System.Math.Max(0, _chapterIndex) - newChapterIndex) * itemWidth;
		scrollView.MoveRelative(new Vector3(diffx, 0f, 0f));
		scrollView.gameObject.GetComponentInChildren<UICenterOnChild>().CenterOn(chaptersPhalanx.items[newChapterIndex].transform);
		// Set only after the move, because the offset above needs the old index.
		_chapterIndex = newChapterIndex;
	}

	/// <summary>
	/// 添加要被记录的界面数据(箭头消除)
	/// </summary>
	private void _AddBattlePanelInfo()
	{
		// _bookChapter and the chapter index are not saved. A replay finds the chapter again from
		// dotaType or turnId.
		_battlePanelInfos.Add( new BattlePanelInfo()
		{
			panelType = _panelType,
			arrowType = _arrowType,
			dotaType = _dotaType,
			turnId = _turnId,
			isPassed = _isPassed,
			isShowAgain = _isShowAgain,
			isShowArrow = _ifShowArrow,
		} );
	}

	// 更新切换的边框状态
	private void _UpdateBorder()
	{
		// Every type other than Normal gets the elite background.
		if (_bookChapter.type == DotaType.Normal)
		{
			backgroundSprite.ForEach(item => item.spriteName = normalBackgroundStr);
		} 
		else
		{
			backgroundSprite.ForEach(item => item.spriteName = eliteBackgroundStr);
		}
	}

	// 切换到某个剧情大关
	public void GotoChapter( int turnId , BattleChapterPanel.ArrowType arrowType = BattleChapterPanel.ArrowType.FINGER , bool ifStore = true , IsShowAgain show = null)
	{
		// Finds the chapter from the turn. The default guide here is FINGER, while the
		// GetCurrentChapter overloads default to ARROW.
		GotoChapter( BookManager.instance.GetBookTurn(turnId).chapter , turnId  , arrowType , ifStore , show );
	}
	
	// 切换到某个剧情大关
	public void GotoChapter( Config.BookChapter bookChapter , int turnId , BattleChapterPanel.ArrowType arrowType = BattleChapterPanel.ArrowType.FINGER,bool ifStore = true,IsShowAgain show = null)
	{
		int chapterIndex = BookManager.instance.GetChapterIndex( bookChapter );
		if( chapterIndex >= 0 )
		{
			GotoChapter( bookChapter , chapterIndex , turnId , arrowType , ifStore,show );
		}
	}

	// 跳转到某个章节
	public void GotoChapter( Config.BookChapter bookChapter , int chapterIndex, int turnId , BattleChapterPanel.ArrowType arrowType = BattleChapterPanel.ArrowType.FINGER,bool ifStore = true,IsShowAgain show = null)
	{
		Log.Debug( "Go to chapter----" );

		if( ifStore && _panelType != PanelType.NONE )
		{
			_AddBattlePanelInfo();
		}
		_bookChapter = bookChapter;
		_dotaType = bookChapter.type;
		_arrowType = arrowType;
		_turnId = turnId;
		_isShowAgain = show;

		// FIX makes Revert replay this state by turnId.
		_panelType = PanelType.FIX;
		labelTitle.text = _bookChapter.chapter.name;
		_UpdateBorder();
		_UpdateNormalAndEliteBtnStatus();
		_UpdatePreAndNextBtnStatus();
		// This path clears the list before rebuilding; GetCurrentChapter does not.
		ClearContent();
		UpdateContent(_dotaType,chapterIndex);
	}

    public void ClearContent()
    {
		// Building zero items empties the list.
		if (null != chaptersPhalanx)
		{
			chaptersPhalanx.Build<BattleChapterItem, BattleChapterItem.Data>(0, 0, new BattleChapterItem.Data[0]);
		}
    }

	// 保存挑战之前的一般数据
	public void OnEnter(NetProtocol.Turn_data t)
	{
		// Holds the turn being entered so that Store can read its star count later.
		_nowTurn = t;
	}
	
	// 从战斗界面回到BattlePanel后
	// 存储此界面的状态
	public void Store()
	{
		// Counts as passed only with star > 0. _nowTurn is then cleared, so a second Store without
		// a new OnEnter records false. The push happens whatever _panelType is.
		_isPassed = _nowTurn != null && _nowTurn.star > 0;
		_nowTurn = null;
		_AddBattlePanelInfo();
	}


	/// <summary>
	/// Pops the newest snapshot. If its isShowAgain returns false, that snapshot is dropped and the
	/// next older one is tried; with none left, the panel closes through the close handler. With an
	/// empty stack the current fields are replayed, and _ifShowArrow becomes false, because a new
	/// BattlePanelInfo starts with isShowArrow false.
	/// </summary>
	public void Revert()
	{
		_UpdateNormalAndEliteBtnStatus();
		ClearContent();
		if( _battlePanelInfos.Count > 0 )
		{
			BattlePanelInfo info = _battlePanelInfos[_battlePanelInfos.Count - 1];
			_battlePanelInfos.RemoveAt( _battlePanelInfos.Count - 1 );
			// A null snapshot or a null delegate counts as "show".
			if( info != null && info.isShowAgain != null && !info.isShowAgain() )
			{
				if( _battlePanelInfos.Count > 0 )
				{
					Revert();
				}
				else
				{
					_OnClickBtnClose( null );
				}
			}
			else
			{
				Revert( info );
			}
		}
		else
		{
			Revert( new BattlePanelInfo()
			{
				panelType = _panelType,
				arrowType = _arrowType,
				dotaType = _dotaType,
				turnId = _turnId,
			} );
		}
    }

	/// <summary>
	/// Replays with ifStore false so that the stack does not grow. For LATEST the chapter is looked
	/// up again from the proxy, so it can differ from the chapter shown when the snapshot was
	/// taken.
	/// </summary>
	public void Revert( BattlePanelInfo info )
	{
		_isPassed = info.isPassed;
		_ifShowArrow = info.isShowArrow;
		if ( info.panelType == PanelType.LATEST )
		{
			GetCurrentChapter( info.dotaType , info.arrowType,false,info.isShowAgain );
		}
		else
		{
			GotoChapter( info.turnId , info.arrowType , false , info.isShowAgain );
		}
	}

	// 更新按钮的激活状态
	private void _UpdateNormalAndEliteBtnStatus()
	{
		// The elite button is shown only when the player level reaches the first elite chapter's
		// levelLimit and the last turn of the first normal chapter has star > 0. When the button
		// is hidden, the glow sprites are left unchanged.
		Config.BookChapter chapter = BookManager.instance.GetChapter(DotaType.Elite, 0);
		Config.BookChapter normal = BookManager.instance.GetChapter(DotaType.Normal, 0);
		if (chapter.chapter.levelLimit > PlayerManager.me.playerLevel)
		{
			btnElite.gameObject.SetActive(false);
			return;
		}
		// A null result, meaning no record for that turn, keeps elite hidden.
		Turn_data final = BookManager.instance.GetTurnData(normal.turns[normal.turns.Count - 1]);
		if( final == null || final.star <= 0 )
		{
			btnElite.gameObject.SetActive(false);
		}
		else
		{
			btnElite.gameObject.SetActive(true);
			if (dotaType == DotaType.Normal)
			{
				normalShining.gameObject.SetActive(true);
				eliteShining.gameObject.SetActive(false);
			}
			else
			{
				normalShining.gameObject.SetActive(false);
				eliteShining.gameObject.SetActive(true);
			}
		}
	}
	
	// 更新左右按钮的激活状态
	private void _UpdatePreAndNextBtnStatus()
	{
		// Example: index 0 with one item hides both buttons; index 0 with two items shows only the
		// right button.
		btnLeft.gameObject.SetActive((_chapterIndex > 0));
		btnRight.gameObject.SetActive((chapterIndex + 1 < chaptersPhalanx.items.Count));
	}

	/// <summary>
	/// Copies the tween progress of refGo onto targetGo and plays the target in the same direction.
	/// Any direction other than Forward or Reverse toggles it.
	/// </summary>
	private void _ResetTweenPosition(GameObject refGo, GameObject targetGo)
	{
		TweenPosition refTp = refGo.GetComponent<TweenPosition>();
		TweenPosition targetTp = targetGo.GetComponent<TweenPosition>();
		targetTp.tweenFactor = refTp.tweenFactor;
		if (refTp.direction == AnimationOrTween.Direction.Forward)
		{
			targetTp.PlayForward();
		}
		else if (refTp.direction == AnimationOrTween.Direction.Reverse)
		{
			targetTp.PlayReverse();
		}
		else
		{
			targetTp.Toggle();
		}
	}

	public void ShowTitle()
	{
		goTitle.SetActive(true);
	}

	public void HideTitle()
	{
		goTitle.SetActive(false);
	}

	/// <summary>
	/// 是否继续查找下一章节
	/// </summary>
	public delegate bool IsShowAgain();
	/// <summary>
	/// Snapshot pushed by _AddBattlePanelInfo and Store and replayed by Revert; isShowAgain returns
	/// true unless it is replaced.
	/// </summary>
	public class BattlePanelInfo
	{
		public PanelType 					panelType;
		public DotaType 					dotaType;
		public BattleChapterPanel.ArrowType arrowType;
		public int 							turnId;
		public bool 						isPassed;
		public IsShowAgain isShowAgain = new IsShowAgain(
		delegate
		{
			return true;
		}
		);
		public bool 						isShowArrow;

	}

	// 返回当前data
	public NetProtocol.Turn_data nowTurn
	{
		get{ return _nowTurn;}
		set{ _nowTurn = value;}
	}

	// 是否通关
	public bool isPassed
	{
		get{ return _isPassed;}
		set{ _isPassed = value;}
	}
	
	// 返回剧情类型
	public BattleChapterPanel.ArrowType arrowType
	{
		get{ return _arrowType; }
	}
	
	// 返回副本类型
	public DotaType dotaType
	{
		get{ return _dotaType; }
	}
	
	// 返回剧情大关ID
	public int turnId
	{
		get{ return _turnId; }
		private set{ _turnId = value; }
	}
	
	// 里面有UIPhalanx面板
	private BattleChapterPanel _battleChapterPanel;
	/// <summary>
	/// Assigned only in _OnScrollViewCentered, so it stays null until a centring finishes.
	/// </summary>
	public BattleChapterPanel battleChapterPanel
	{
		get { return _battleChapterPanel; }
	}
	
	// 滚动时间
	public float durationSeconds
	{
		get { return _layout.durationSeconds; }
	}

	// 滚动宽度
	public int durationWidth
	{
		get { return _layout.durationWidth; }
	}

	// 返回当前显示的章节数
	public int chapterIndex
	{
		get{ return _chapterIndex;}
	}

	// 返回记录的剧情大关ID
	public int lastTurnId
	{
		get { return _lastTurnId; }
		set { _lastTurnId = value; }
	}

	// 返回场景类型
	public PanelType panelType
	{
		get { return _panelType; }
		set { _panelType = value; }
	}

	public List<Config.BookChapter> chapters
	{
		get { return _chapters; }
		private set { _chapters = value; }
	}

	public int nowChapterId
	{
		get { return _nowChapterId; }
		private set { _nowChapterId = value;}
	}
}
