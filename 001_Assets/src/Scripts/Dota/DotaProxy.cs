/*
 * Holds one battle's state as a PureMVC proxy. The constructor stores the battle data. OnRegister
 * then seeds the shared random bytes, settles auto or manual control, pads backgrounds and music,
 * gives every hero a signed id, spreads dungeon drops over the enemies and loads the QTE settings.
 * During play, CurrentOrderOver and NextOrder step through the enemy waves. GameOver records the
 * result and, two seconds later, _ProcessGameOver sends the ending notification that matches the
 * battle type. Static helpers turn match records into bytes and back, and rebuild replay battle
 * data from them.
 */
using Basic;
using UnityEngine;
using System.Collections.Generic;
using System;

public class DotaProxy : PureMVC.Patterns.Proxy
{
	#region member

	public static string NAME = "DotaProxy";

	public event Action onDotaTimeOut;
	public event Action onCurrentOrderOver; // 当前回合结束
	public event Action onQuit;
	public string battleRecord = string.Empty;
	public string battleRecordKey = string.Empty;

	/// <summary>
	/// Separates enemy hero ids by wave: wave i, slot j gets i*1000+j+1 (before the team sign), so
	/// wave 1 slot 0 becomes 1001.
	/// </summary>
	public const int ORDER_ID_BASE = 1000;
	public const int SUMMON_ID_BASE = 10;
	public const int MAX_GUILD_NEXT_FIGHT_WAIT_TIME = 5;
	

	int _order;
	/// <summary>
	/// Starts at the same 90 returned by maxTime.
	/// </summary>
	int _leftTime = 90;

	bool _isGameOver;
	bool _isAuto;
	bool _onlyManul;
	bool _onlyAuto;
	bool _isReplay;
	bool _isQteFinish = false;

	int _canDoQteTimes = 1;
	int _qteId = 0;
	int _qteHurt = 0;
	int _qteSuperHurt = 0;
	bool _isWin;
	bool _isTimeOut;
	int _pickupedCoin;
	
	public bool isHeroApproach;
	int _pickupedItem;

	int _oppTeamID;
	int _myTeamID;

	bool _isCurrentOrderOver;
	bool _isTurning;
	public bool isTurnStart;
	bool _isQuit;
	MutualDotaData _data;
	public bool isSuperActionBeStoped;
	/// <summary>
	/// Keyed by hero id; OnRegister fills it only for dungeon-style battles, with the coin and item
	/// drops of each enemy.
	/// </summary>
	IDictionary<short, HeroDotaDynamicData> _heroDotaDynamicData = new Dictionary<short, HeroDotaDynamicData>();
	public int currentFullEnergyHeroIndex = -1;
	/// <summary>
	/// GameOver stores the final match frame here and replaces the time value with the stored value
	/// subtracted from the current whole-second real time.
	/// </summary>
	SpecialDataProcess _process = new SpecialDataProcess();

	bool _isQuickMatch;

	#endregion
	#region  property
	public int order
	{
		get { return _order; }
	}

	public int orderCount
	{
		// Number of enemy waves; _order indexes this list, the backgrounds, the music and the
		// energy lists.
		get { return _data.dotaOppData.Count; }
	}

	public bool isGameOver
	{
		get { return _isGameOver; }
	}

	public bool isAuto
	{
		get { return _isAuto; }
		set { _isAuto = value; }
	}

	public bool onlyManul
	{
		get { return _onlyManul; }
	}

	public bool onlyAuto
	{
		get { return _onlyAuto; }
	}

	public bool isReplay
	{
		get { return _isReplay; }
	}

	public DotaType type
	{
		// A replay takes the recorded match's type, because replay data built by
		// BuildReplayMutualDotaData has its own type set to Replay.
		get { return isReplay ? (DotaType)_data.replayData.type : _data.type; }
	}

	public bool isQteFinish
	{
		get { return _isQteFinish; }
		set { _isQteFinish = value; }
	}

	public int maxTime
	{
		get
		{
			return 90;
		}
	}

	 public int leftTime
	 {
		 get { return _leftTime; }
		 set { _leftTime = value; }
	 }

	 public int canDoQteTimes
	 {
		 get { return _canDoQteTimes; }
		 set { _canDoQteTimes = value; }
	 }

	 public int qteId
	 {
		 get { return _qteId; }
	 }

	 public int qteHurt
	 {
		 get { return _qteHurt; }
	 }

	 public int qteSuperHurt
	 {
		 get { return _qteSuperHurt; }
	 }

	public List<HeroData> myHeroes
	{
		get { return _data.dotaMyData; }
	}

	public List<HeroData> currentOppHeroes
	{
		get { return _data.dotaOppData[_order]; }
	}

	public string currentBg
	{
		get { return _data.bgs[_order]; }
	}

	public string currentMusic
	{
		get { return _data.musics[_order]; }
	}

	public bool isWin
	{
		get { return _isWin; }
	}

	public bool isTimeOut
	{
		get { return _isTimeOut; }
	}

	public IDictionary<short, HeroDotaDynamicData> heroDotaDynamicData
	{
		get { return _heroDotaDynamicData; }
	}

	public SpecialDataProcess process
	{
		get { return _process; }
	}
	/// <summary>
	/// Copies the live per-hero records into a fresh snapshot; each hero's frame data list is
	/// turned into a new array, so later frames do not change a snapshot that has already been
	/// taken.
	/// </summary>
	public SpecialData BuildSpecialData()
	{
		SpecialData data = new SpecialData ();
		data.frame = process.frame;
		data.time = process.time;
		data.mine = new SpecialData.Single[process.mine.Count];
		for(int i=0;i<process.mine.Count;i++)
		{
			data.mine[i] = new SpecialData.Single()
			{
				tplID = process.mine[i].tplID,
				star = process.mine[i].star,
				grade = process.mine[i].grade,
				level = process.mine[i].level,
				beginHp = process.mine[i].beginHp,
				beginMp = process.mine[i].beginMp,
				frameData = process.mine[i].frameData.ToArray()
			};
		}
		data.opp = new SpecialData.Single[process.opp.Count];
		for(int i=0;i<process.opp.Count;i++)
		{
			data.opp[i] = new SpecialData.Single()
			{
				tplID = process.opp[i].tplID,
				star = process.opp[i].star,
				grade = process.opp[i].grade,
				level = process.opp[i].level,
				beginHp = process.opp[i].beginHp,
				beginMp = process.opp[i].beginMp,
				frameData = process.opp[i].frameData.ToArray()
			};
		}
		return data;
	}

	 public int pickupedCoin
	 {
		 get { return _pickupedCoin; }
		 // Every assignment sends the pickup update, even when the value does not change.
		 set { _pickupedCoin = value; SendNotification(DotaNotes.DOTA_UPDATE_PICKUP, PickUpType.Gold); }
	 }

	 public int pickupedItem
	 {
		 get { return _pickupedItem; }
		 set { _pickupedItem = value; SendNotification(DotaNotes.DOTA_UPDATE_PICKUP, PickUpType.Goods); }
	 }

	 public bool oppCanPauseMyTeam
	 {
		 get { return type == DotaType.PVP || type == DotaType.GuildDota || type == DotaType.Replay; }
	 }

	 public int oppTeamID
	 {
		 get { return _oppTeamID; }
	 }

	 public int myTeamID
	 {
		get { return _myTeamID; }
	 }

	public bool isCurrentOrderOver
	{
		get
		{
			return _isCurrentOrderOver;
		}
	}

	 public bool isTurning
	 {
		 get { return _isTurning; }
	 }

	 public bool isQuit
	 {
		 get { return _isQuit; }
	 }

	public MutualDotaData data
	{
		get { return _data; }
	}

	public byte[] randoms
	{
		get { return _data.random; }
	}

	public List<int> orderEnergy
	{
		get { return data.orderEnergy[_order]; }
	}

	public bool isQuickMatch
	{
		get {return _isQuickMatch;}
	}
	#endregion

	public DotaProxy(MutualDotaData data) : base(NAME)
	{
		_data = data;
		// Quick match is read from the stored type, so replay data carrying type Replay never
		// counts as a quick match.
		_isReplay = _data.replayData != null;
		_isQuickMatch = _data.type == DotaType.PVP || _data.type == DotaType.GuildDota;
	}

	public override void OnRegister()
	{
		battleRecord = string.Empty;
		battleRecordKey = string.Empty;
		int i = 0;
		/// 初始化随机种子
		if (!isReplay || _data.random == null) 
		{
			_data.random = new byte[100];
			for (i = 0; i < _data.random.Length; i++) 
			{
				_data.random [i] = (byte) UnityEngine.Random.Range (0, 100);
			}
		}

		_order = 0;
		currentFullEnergyHeroIndex = -1;

		// Normal and Elite battles are manual-only until the stage's turn data has 3 stars, and
		// missing turn data also means manual-only. PVP and guild battles are auto-only.
		// Expedition leaves both flags as they were.
		switch (type)
		{
			case DotaType.Normal:
			case DotaType.Elite:
				var td = BookManager.instance.GetTurnData(type, _data.id);
				_onlyManul = td != null ? td.star < 3 : true;
				break;
			case DotaType.PVP:
			case DotaType.GuildDota:
				_onlyAuto = true;
				break;
			case DotaType.Expedition:
				break;
			default:
				_onlyAuto = false;
				_onlyManul = false;
				break;
		}

		// Auto-only wins over manual-only, and only when neither is forced does the player's
		// stored choice apply.
		if (onlyAuto)
		{
			_isAuto = true;
		}
		else if (onlyManul)
		{
			_isAuto = false;
		}
		else
		{
			_isAuto = _data.isAuto;
		}

		// Each wave needs a background. For example, 3 waves with 1 configured background get 2
		// random ones appended.
		if (_data.bgs==null) 
		{
			Log.Debug("_data.bgs == null");
			var list = new List<string>();
			for(int bgIndex=0; bgIndex<data.dotaOppData.Count; bgIndex++)
			{
				list.Add(HeroManager.instance.dotaBg.Random());
			}
			_data.bgs = list.ToArray();
		}
		else if(_data.bgs.Length < data.dotaOppData.Count) 
		{
			Debug.LogWarning("背景没有配置足够，使用临时背景");
			var list = new List<string>(_data.bgs); 
			for(int gsIndex=0; gsIndex<data.dotaOppData.Count-_data.bgs.Length; gsIndex++)
			{
				list.Add(HeroManager.instance.dotaBg.Random());
			}
			_data.bgs = list.ToArray();
		}

		// Fills in three empty tracks only when none are configured at all.
		if (_data.musics==null || _data.musics.Length <= 0) 
		{
			Debug.LogWarning("环境音乐没配置，全部置空 ！！！！");
			_data.musics = new string[3];

			for (int musIndex=0; musIndex<3; musIndex++)
			{
				_data.musics[musIndex] = string.Empty;
			}
		}

		// 确定队伍id
		var team = 1;
		// A replay seen from the defender's side flips the sign, so that side's heroes get
		// negative ids and the replay's stored per-hero values still match by id.
		if (isReplay && _data.useMyPerspective == false)
		{
			team = -1;
		}
		_myTeamID = team;
		_oppTeamID = -team;

		// Sorting by queue before ids are assigned makes ids follow queue order.
		_data.dotaMyData.Sort(_SortHero);
		foreach (var t in _data.dotaOppData)
		{
			t.Sort(_SortHero);
		}

		for (i = 0; i < _data.dotaMyData.Count; i++)
		{
			// Own heroes get team*(slot+1), for example 1, 2, 3, and -1, -2, -3 when the sign is
			// flipped.
			_data.dotaMyData[i].dynamicData.id = (short) (team * (i + 1)); // 确定英雄ID
			_BuildHeroOther(_data.dotaMyData[i]);
			_data.dotaMyData[i].dynamicData.other.teamID = _myTeamID;
		}

		for (i = 0; i < _data.dotaOppData.Count; i++)
		{
			for (var j = 0; j < _data.dotaOppData[i].Count; j++)
			{
				_data.dotaOppData[i][j].dynamicData.id = (short)(-team * (i * ORDER_ID_BASE + j + 1)); // 确定英雄ID
				_BuildHeroOther(_data.dotaOppData[i][j]);
				_data.dotaOppData[i][j].dynamicData.other.teamID = _oppTeamID;
			}
		}

		// 如果是副本。
		if (type == DotaType.Normal || type == DotaType.Elite || type == DotaType.Activity || type == DotaType.Prediction) 
		{
			var itemCount = 0;
			_data.rewards.FindAll(r => r.type == (int)RewardType.Item).ForEach(item => itemCount += item.count);
			var coinTpl = 0;
			var coin = _data.rewards.Find(r => r.type == (int)RewardType.Coin);
			if (coin != null)
			{
				coinTpl = coin.count;
			}

			var aliveHeroIds = new List<short>();
			HeroData boss = null;
			for (i = 0; i < _data.dotaOppData.Count; i++)
			{
				for (var j = 0; j < _data.dotaOppData[i].Count; j++)
				{
					aliveHeroIds.Add(_data.dotaOppData[i][j].dynamicData.id);
					_heroDotaDynamicData.Add(_data.dotaOppData[i][j].dynamicData.id, new HeroDotaDynamicData());
					if (_data.dotaOppData[i][j].dynamicData.isBoss)
					{
						boss = _data.dotaOppData[i][j];
					}
				}
			}
			var coinOne = coinTpl / aliveHeroIds.Count;
			var coinOther = coinTpl % aliveHeroIds.Count;
			if (boss != null)
			{
				_heroDotaDynamicData[boss.dynamicData.id].dropCoin += coinOther;
				if (itemCount > 0)
				{
					_heroDotaDynamicData[boss.dynamicData.id].dropCount++;
					itemCount--;
				}
			}
			else
			{
				_heroDotaDynamicData[aliveHeroIds[UnityEngine.Random.Range(0, aliveHeroIds.Count)]].dropCoin += coinOther;
			}
			aliveHeroIds.ForEach(id => _heroDotaDynamicData[id].dropCoin += coinOne);
			for (i = 0; i < itemCount; i++)
			{
				var id = aliveHeroIds[UnityEngine.Random.Range(0, aliveHeroIds.Count)];
				_heroDotaDynamicData[id].dropCount++;
			}
		}

		// QTE applies only outside quick matches. A zero id or an id with no template leaves no
		// QTE uses.
		if (!this._isQuickMatch) 
		{
			if (GameConfig.ISSIMULATOR) 
			{
				_qteId = DotaQteCameraControl.instance.iTestQteId;
			} 
			else 
			{
				_qteId = QTEManager.Instance.usingQteID;
				Log.Debug ("--------------------- qte ID " + _qteId);
			}

			QteTplItem qteTplItem = null;

			if (_qteId != 0) 
			{
				qteTplItem = Array.Find(TPLManager.instance.qteTplItems, temp => temp.id == _qteId);
			}

			if (qteTplItem != null) 
			{
				_canDoQteTimes = qteTplItem.num_times;
				_qteHurt = QTEManager.Instance.GetQteHurt (qteTplItem,type);
				_qteSuperHurt = QTEManager.Instance.GetQteSuperHurt (qteTplItem,type);
				Log.Debug ("----------qte item info ----- id :" + qteTplItem.id + " qte Effect :" + qteTplItem.str_fx_idle + " , " + qteTplItem.str_fx_qte + "," + qteTplItem.str_fx_hit+" _qteHurt : "+_qteHurt+"_qteSuperHurt : "+_qteSuperHurt);
			} 
			else 
			{
				_canDoQteTimes = 0;
			}
		}
		// Hides the loading panel and prepares the match manager once the battle setup is done.
		LoginPrepareProgressPanel.Hide ();
		MatchManager.Init(false);

	}

	/// <summary>
	/// In a replay, hp, max hp and mp are copied from the recorded entry with the same id, or start
	/// blank when no entry matches. Outside replays, an existing record is kept only for
	/// Expedition, guild and tutorial battles, which lets hero state carry over between fights.
	/// </summary>
	void _BuildHeroOther (HeroData heroData)
	{
		if (isReplay)
		{
			var other = Array.Find(_data.replayData.other, other1 => other1.id == heroData.dynamicData.id);
			if (other != null)
			{
				heroData.dynamicData.other = new HeroDynamicData.OtherDotaData
				{
					hp = other.hp,
					maxHp = other.maxHp,
					mp = other.mp
				};
			}
			else
			{
				heroData.dynamicData.other = new HeroDynamicData.OtherDotaData();
			}
		}
		else if (heroData.dynamicData.other == null || (type != DotaType.Expedition && type != DotaType.GuildDota && type != DotaType.Toturial))
		{
			heroData.dynamicData.other = new HeroDynamicData.OtherDotaData();
		}
	}

	/// <summary>
	/// Orders heroes by ascending queue value; equal values compare as 0.
	/// </summary>
	int _SortHero(HeroData h1, HeroData h2)
	{
		if (h1.queue > h2.queue)
		{
			return 1;
		}
		if (h1.queue < h2.queue)
		{
			return -1;
		}
		return 0;
	}

	/// <summary>
	/// Raises the quit flag and event before the proxy is removed, so listeners can still read
	/// battle data.
	/// </summary>
	public void PreRemove()
	{
		_isQuit = true;
		if (onQuit != null)
			onQuit();
	}

	/// <summary>
	/// After this, any property that reads _data throws, because the battle data reference is
	/// cleared.
	/// </summary>
	public override void OnRemove ()
    {
		MatchManager.Clear();
		currentFullEnergyHeroIndex = -1;
		_data = null;
		battleRecord = string.Empty;
		battleRecordKey = string.Empty;
    }

	/// <summary>
	/// The event always fires. When GameOver calls this, it returns right after, because the
	/// game-over flag is already set. In replay or auto mode, every drop is picked up and the exit
	/// waits 0.8 s plus 0.2 s per pickup, so 5 drops wait 1.8 s. In manual mode, the player gets
	/// the go-on tip instead.
	/// </summary>
	public void CurrentOrderOver()
	{
		_isCurrentOrderOver = true;
		if (onCurrentOrderOver != null)
		{
			onCurrentOrderOver();
		}
		if (_isGameOver)
			return;
		if(isQuickMatch)
			return;
		SendNotification("HIDE_TOTURIAL");
		if (isReplay || isAuto)
		{
			var time = ItemRewardDroper.GetPickUpNum() * 0.2f + 0.8f;
			ItemRewardDroper.PickUpAll();
			Engine.Instance.DoAfter(time, () =>
				{
					SendNotification(DotaNotes.DOTA_HIDE_NO_NEED_COMPONENT, false);
					MatchManager.instance.ExitOut();
				});
		}
		else
		{
			SendNotification(DotaNotes.DOTA_GOON_TIP);
		}
	}

	/// <summary>
	/// QTE uses reset to 1 here, not to the template count set in OnRegister. _isTurning stays set
	/// for 0.2 s, and stepping past the last wave only logs an error.
	/// </summary>
	public void NextOrder()
	{
		isHeroApproach = false;
		_canDoQteTimes = 1;
		if (_order < orderCount - 1)
		{
			_isTurning = true;
			Engine.Instance.DoAfter(0.2f, () => _isTurning = false);
			_order++;
			MatchManager.instance.NextRound();
			SendNotification(DotaNotes.DOTA_NEXT_OPP);
			_isCurrentOrderOver = false;
		}
		else
		{
			Log.Error("Error: NextOrder");
		}
	}

	/// <summary>
	/// A timeout counts as a win only in Expedition and as a loss everywhere else.
	/// </summary>
	public void TimeOut()
	{
		Log.Debug("TimeOut"+type);
		_isTimeOut = true;
		if (onDotaTimeOut != null)
			onDotaTimeOut();
		GameOver(type == DotaType.Expedition);
	}

	/// <summary>
	/// Repeated calls are ignored after the first one.
	/// </summary>
	public void GameOver(bool isWin)
	{
		if(_isGameOver)
			return;
		_isGameOver = true;
		CurrentOrderOver();
		MatchManager.instance.MatchOver();

		process.frame = MatchManager.instance.frame;
		process.time = (short)(Mathf.CeilToInt(Time.realtimeSinceStartup)-process.time);

		_isWin = isWin;
		// A live quick match appends its match record, and guild battles also append a snapshot.
		// Surviving heroes' hp, max hp and energy are then written back, so the next guild or PVP
		// fight can start from them.
		if(_isQuickMatch && _data.replayData == null)
		{
			if(_data.replayDatas == null)
				_data.replayDatas = new List<MatchData>();
			_data.replayDatas.Add(MatchManager.instance.match.GetMatchData());
			if(_data.type == DotaType.GuildDota)
			{
				if(_data.process == null)
					_data.process = new List<SpecialData>();
				_data.process.Add(BuildSpecialData());
			}
			for(int i=0;i<myHeroes.Count;i++)
			{
				Hero hero = Hero.allHeros.Find(h => h.baseData == myHeroes[i]);
				myHeroes[i].dynamicData.other.maxHp = hero.maxHealth;
				myHeroes[i].dynamicData.other.hp = hero.health;
				myHeroes[i].dynamicData.other.mp = hero.energy;
			}
			for(int i=0;i<currentOppHeroes.Count;i++)
			{
				Hero hero = Hero.allHeros.Find(h => h.baseData == currentOppHeroes[i]);
				currentOppHeroes[i].dynamicData.other.maxHp = hero.maxHealth;
				currentOppHeroes[i].dynamicData.other.hp = hero.health;
				currentOppHeroes[i].dynamicData.other.mp = hero.energy;
			}
		}

		AppearTime t = AppearTime.Finished;
		SendNotification(DotaNotes.SHOW_DOTA_TOTURIAL, new object[] { t, 1 });

		if (_isWin)
		{
			Audio.StopMusic ();
			Audio.Play("Cheer", false);

		}
		else
		{
			Audio.StopMusic ();
			Audio.Play("Fail", false);
		}

		//教程
		if(data.replayData != null && data.replayData.type == (int)DotaType.Toturial)
		{
			SendNotification("SHOW_TOTURIAL",(ToturialType)1002);
		}
		// Tutorials stop here, so they never collect drops or send a type-specific ending.
		if (type != DotaType.Toturial)
		{
			Engine.Instance.DoAfter(0.2f, () => SendNotification(DotaNotes.DOTA_PICK_ALL));
			Engine.Instance.DoAfter(2, _ProcessGameOver);
		}
	}

	/// <summary>
	/// Runs 2 seconds after GameOver, once the 0.2 s collect-all notice has had time to act.
	/// </summary>
	void _ProcessGameOver()
	{
		if (isReplay)
		{
			SendNotification(DotaNotes.DOTA_REPLAY_OVER);
		}
		else
		{
			switch(type)
			{
				case DotaType.Normal:
				case DotaType.Elite:
					SendNotification(DotaNotes.COPY_DOTA_OVER);	
					break;
		
				case DotaType.Expedition:
					SendNotification(DotaNotes.EXPEDITION_DOTA_OVER);	
					break;
				case DotaType.PVP:
					SendNotification(DotaNotes.PVP_DOTA_OVER);
					break;
				case DotaType.GuildDota:
					if(ExistUnProcessFight())
						SendNotification(DotaNotes.FIGHT_QUICK_MATCH_REPLAY_OVER);
					else
						SendNotification(DotaNotes.GUILD_DOTA_OVER);
					break;
				case DotaType.Prediction:
				case DotaType.Activity:
					SendNotification(DotaNotes.ACTIVITY_DOTA_OVER);
					break;
				default: 
					break;
			}
		}
	}

	/// <summary>
	/// From roundIndex onward, looks for any round where both sides' data are present.
	/// </summary>
	public bool ExistUnProcessFight()
	{
		if(data.type == DotaType.GuildDota)
		{
			int index = data.roundIndex;
			if(data.myDatas != null && index < data.myDatas.Count)
			{
				for(int i = index;i < data.myDatas.Count;i++)
				{
					if(data.myDatas[i] != null && data.oppDatas[i] != null)
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	public byte[] BuildDotaSaveData()
	{
		var dotaView = Facade.RetrieveMediator(DotaMediator.NAME) as DotaMediator;
		var match = MatchManager.instance.match.GetMatchData();
		// Wraps the current match in a one-element array, the format that DeserializeDotaSaveData
		// reads back.
		return SerializeDotaSaveData(new MatchData[] { match });
	}

	public static byte[] SerializeDotaSaveData(MatchData[] data)
	{
		var byteBuffer = new Basic.Net.Sockets.ByteBuffer();
		Basic.Net.Protocol.PackageConverter.ObjectToPackage(data, byteBuffer);
		// Moves the buffer position back to the start after writing, before the bytes are taken
		// out.
		byteBuffer.position = 0;
		return byteBuffer.ToByteArray();
	}

	public static MatchData[] DeserializeDotaSaveData(byte[] bytes)
	{
		var byteBuffer = new Basic.Net.Sockets.ByteBuffer();
		byteBuffer.PushByteArray(bytes);
		// The read position must be moved back to the start after pushing the bytes, or reading
		// would begin at the end.
		byteBuffer.position = 0;
		var datas = Basic.Net.Protocol.PackageConverter.PackageToObject<MatchData[]>(byteBuffer);
		return datas;
	}
	
	/// <summary>
	/// Only the first stored match sets up the battle; all of them are kept in replayDatas. The
	/// viewer's side is the attacker's side when the current player is the attacker or when
	/// relationWithMe is false. Otherwise names, icons, levels and hero sides swap and the win flag
	/// is inverted. There is always a single enemy wave.
	/// </summary>
	public static MutualDotaData BuildReplayMutualDotaData(byte[] bytes, bool relationWithMe = true)
	{
		var datas = DeserializeDotaSaveData (bytes);
		var matchData = datas[0];
		var battleData = new MutualDotaData();

		battleData.isSimulation = false;
		battleData.type = DotaType.Replay;
		battleData.bgs = matchData.bgs;
		battleData.random = matchData.random;
		battleData.isAuto = true;
		battleData.useMyPerspective = relationWithMe? PlayerManager.me.playerId == matchData.atkerID : true;
		if (battleData.useMyPerspective)
		{
			battleData.isAttkerWin = matchData.isAtkerWin;

			battleData.playerName1 = matchData.atkerName;
			battleData.playerName2 = matchData.dfserName;

			battleData.playerIcon1 = matchData.atkerIcon;
			battleData.playerIcon2 = matchData.dfserIcon;
			
			battleData.playerlevel1 = matchData.atkerLevel;
			battleData.playerlevel2 = matchData.dfserLevel;

			battleData.dotaMyData = new List<HeroDynamicData>(matchData.dotaAtkData).ConvertAll(d =>
			{
				var hd = HeroManager.instance.GetHeroDataClone(d.tplID);
				hd.dynamicData = d;
				d.BuildEquipDynamicData(hd).ForEach(de =>
				{
					hd.equips[de.positionIndex].dynamicData = de;
				});
				d.ownerID = matchData.atkerID;
				return hd;
			});
			battleData.dotaOppData = new List<List<HeroData>>();
			battleData.dotaOppData.Add(new List<HeroDynamicData>(matchData.dotaDfsData).ConvertAll(d =>
			{
				var hd = HeroManager.instance.GetHeroDataClone(d.tplID);
				hd.dynamicData = d;
				d.BuildEquipDynamicData(hd).ForEach(de =>
				{
					hd.equips[de.positionIndex].dynamicData = de;
				});
				return hd;
			}));
		}
		else
		{
			battleData.isAttkerWin = !matchData.isAtkerWin;

			battleData.playerName1 = matchData.dfserName;
			battleData.playerName2 = matchData.atkerName;

			battleData.playerIcon1 = matchData.dfserIcon;
			battleData.playerIcon2 = matchData.atkerIcon;

			battleData.playerlevel1 = matchData.dfserLevel;
			battleData.playerlevel2 = matchData.atkerLevel;

			battleData.dotaMyData = new List<HeroDynamicData>(matchData.dotaDfsData).ConvertAll(d =>
			{
				var hd = HeroManager.instance.GetHeroDataClone(d.tplID);
				hd.dynamicData = d;
				d.BuildEquipDynamicData(hd).ForEach(de =>
				{
					hd.equips[de.positionIndex].dynamicData = de;
				});
				d.ownerID = matchData.atkerID;
				return hd;
			});
			battleData.dotaOppData = new List<List<HeroData>>();
			battleData.dotaOppData.Add(new List<HeroDynamicData>(matchData.dotaAtkData).ConvertAll(d =>
			{
				var hd = HeroManager.instance.GetHeroDataClone(d.tplID);
				hd.dynamicData = d;
				d.BuildEquipDynamicData(hd).ForEach(de =>
				{
					hd.equips[de.positionIndex].dynamicData = de;
				});
				return hd;
			}));
		}

		battleData.replayData = matchData;
		battleData.replayDatas = new List<MatchData>(datas);

		return battleData;
	}

	/// <summary>
	/// Zero is the only value that gives a random result. Half the time, when factor is above 1,
	/// that result falls in 0 to factor-2; otherwise it falls in factor+num to 19999. A nonzero
	/// value maps to factor+value-1, so factor 100 and value 5 give 104. Random results therefore
	/// never land from factor-1 up to factor+num-1.
	/// </summary>
	public short BuildResult(byte value)
	{
		var result = 0;
		if (value <= 0)
		{
			var num = 1;
			if ((_data.type == DotaType.Normal || _data.type == DotaType.Elite))
			{
				num = 3;
			}
			if (_data.factor > 1 && UnityEngine.Random.Range(-10, 10) < 0)
			{
				result = UnityEngine.Random.Range(0, _data.factor - 1);
			}
			else
			{
				result = UnityEngine.Random.Range(_data.factor + num, 20000);
			}
		}
		else
		{
			result = _data.factor + value - 1;
		}
		return (short)result;
	}
}
