/*
 * Runs one battle as a singleton. Init builds a MatchObject tree with a match node and two team
 * nodes, and places heroes from DotaProxy at scene spawn points. It then either registers with
 * Engine for a per-tick Update or, in quick mode, loops Update until MatchOver sets the finished
 * flag. Each Update advances the round timer and frame clock, updates every MatchBehavior in the
 * tree, then Clean drops the dead ones. Outside quick mode, items pushed through PushFrameData are
 * sent as one FData notification per tick.
 */
using System;
using System.Collections.Generic;
using Basic.Interfaces;
using UnityEngine;
using Time = UnityEngine.Time;

public class MatchManager : ITickObject
{
	public const string FIGHT_ORDER_PREFIX = "Order";
	public const string FIGHT_POS_PREFIX = "Pos";

	/// <summary>
	/// Reading fxID pre-increments, so the first read after Init returns 2.
	/// </summary>
	private int _fxID = 1;
	private float _deltaTime;
	private bool _isReplay;
	private int _frame;
	private float _frameTime;
	/// <summary>
	/// Round timer checked against the proxy's maxTime. NextRound resets it, while _frameTime keeps
	/// counting across rounds.
	/// </summary>
	private float _time;
	private FData _currentFrameData;
	private MatchObject _matchMO;
	private Match _match;
	private MatchObject _myTeamMO;
	private MatchObject _oppTeamMO;
	private List<Hero> _myHeroes;
	private Hero _boss;
	private bool _isQuickly;
	/// <summary>
	/// Index 0 holds my team's spawn points and index 1 the opponents', each indexed by hero order.
	/// </summary>
	private Vector3[][] _positions;
	private bool _isPaused;
	private object _lockObject = new object();

	private MatchManager()
	{
		if (_instance != null)
		{
			Log.Debug("Please use MatchManager to get instance.");
		}
	}

	public int fxID
	{
		get { return ++_fxID; }
	}

	public float deltaTime
	{
		get
		{
			return _deltaTime * Time.timeScale;
		}
	}

	public int frame
	{
		get { return _frame; }
	}

	public float time
	{
		get { return _time; }
	}

	public Match match
	{
		get { return _match; }
	}

	public MatchObject myTeamMO
	{
		get { return _myTeamMO; }
	}

	public MatchObject oppTeamMO
	{
		get { return _oppTeamMO; }
	}

	public List<Hero> myHeroes
	{
		get { return _myHeroes; }
	}

	public Hero boss
	{
		get { return _boss; }
	}

	public bool isQuickly
	{
		get { return _isQuickly; }
	}

	public bool isPaused
	{
		get { return _isPaused; }
	}

	private static MatchManager _instance;
	public static MatchManager instance
	{
		get { return _instance; }
	}

	public static void Clear()
	{
		_instance._Clear();
		_instance = null;
	}

	private DotaProxy _proxy;

	private bool _isInited;

	public void _Clear()
	{
		if (_isInited == false)
		{
			return;
		}

		if (_isQuickly == false)
		{
			Engine.RemoveTickObject(this);
		}
		MatchBehavior.Destroy(_matchMO);
		_matchMO.Destroy();
		_matchMO = null;
		_myTeamMO = null;
		_oppTeamMO = null;
		_match = null;
		_fxID = 0;
		_frame = 0;
		_frameTime = 0f;
		_time = 0;
		_currentFrameData = null;
		_proxy = null;
		_myHeroes = null;
		_positions = null;
		_isInited = false;
		_boss = null;
	}

	/// <summary>
	/// Replaces any held instance without clearing it, so call Clear first to drop the old tick
	/// registration.
	/// </summary>
	public static void Init(bool isQuickly)
	{
		_instance = new MatchManager();
		_instance._Init(isQuickly);
	}

	private void _Init(bool isQuickly)
	{
		_isInited = true;
		_isQuickly = isQuickly;
		_fxID = 1;
		_frame = 0;
		_frameTime = 0f;
		_time = 0f;
		_currentFrameData = new FData() { frame = _frame };
		_proxy = PureMVC.Patterns.Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
		// The integer division comes first: a rate of 30 gives 1000000 / 30 = 33333, times
		// 0.000001, which is 0.033333 seconds.
		_deltaTime = 1000000 / GameConfig.FRAME_RATE * 0.000001f;
		_myHeroes = new List<Hero>();
		_InitMatch();
		_InitMyHeroes();
		_UpdateOppHeroes();
		if (_isQuickly)
		{
			// Quick mode simulates the whole match synchronously. It sends no frame data and keeps
			// appending to the single FData created above.
			while (!_isMatchOver)
			{
				Update();
			}
		}
		else
		{
			_SendCurrentFrameData();
			Engine.AddTickObject(this);
			PureMVC.Patterns.Facade.Instance.SendNotification("DOTA_INIT");
		}
	}

	private void _InitMatch()
	{
		DotaScene scene = Pool.GetComponent<DotaScene>(GameScene.instance.dotaScene);
		_positions = new Vector3[2][]; ;
		_positions[0] = new Vector3[scene.myPositions.Count];
		_positions[1] = new Vector3[scene.oppPositions.Count];
		for (int i = 0; i < scene.myPositions.Count; i++)
		{
			_positions[0][i] = scene.myPositions[i].position;
		}
		for (int i = 0; i < scene.oppPositions.Count; i++)
		{
			_positions[1][i] = scene.oppPositions[i].position;
		}
		_matchMO = new MatchObject();
		_match = _matchMO.AddComponent<Match>();
		_myTeamMO = new MatchObject();
		_matchMO.AddChild(_myTeamMO);
		_oppTeamMO = new MatchObject();
		_matchMO.AddChild(_oppTeamMO);
	}

	private void _InitMyHeroes()
	{

		for (int i = 0; i < _proxy.myHeroes.Count; i++)
		{
			// The i-th hero takes the i-th spawn point, so the scene needs at least as many
			// positions as heroes.
			Hero hero = _UpdateHero(_proxy.myHeroes[i], _positions[0][i], _myTeamMO, _proxy.myTeamID);
			_myHeroes.Add(hero);
		}
	}

	private Hero _UpdateHero(HeroData data, Vector3 position, MatchObject teamMO, int teamID)
	{
		MatchObject heroMO = new MatchObject(Pool.GetPrefab(data.tplID.ToString()));
		teamMO.AddChild(heroMO);
		Hero hero = HeroUtil.BulidHero(heroMO, data);
		hero.isTurnStart = true;
		heroMO.position = position;
		_AddPropertyEffects(hero);
		return hero;
	}

	private Hero _UpdateOppHeroes()
	{
		for (int i = 0; i < _proxy.currentOppHeroes.Count; i++)
		{
			Hero hero = _UpdateHero(_proxy.currentOppHeroes[i], _positions[1][i], _oppTeamMO, _proxy.oppTeamID);
			if (hero.baseData.dynamicData.isBoss)
			{
				_boss = hero;
			}
		}
		return _boss;
	}

	public void ExitOut()
	{
		Hero.allHeros.ForEach((h) =>
		{
			h.GetComponent<HeroAI>().ExitOut();
		});
	}

	public void NextRound()
	{

		_oppTeamMO.RemoveAllChild();

		_boss = null;

		// Removes any child of my team whose Hero is not in _myHeroes. The reverse loop keeps
		// indices valid during removal.
		if (_myTeamMO.children.Count > _myHeroes.Count)
		{
			for (int i = _myTeamMO.children.Count - 1; i >= 0; i--)
			{
				if (_myHeroes.Contains(_myTeamMO.children[i].GetComponent<Hero>()) == false)
				{
					_myTeamMO.RemoveChild(_myTeamMO.children[i]);
				}
			}
		}
		_UpdateOppHeroes();
		for (int i = 0; i < _myHeroes.Count; i++)
		{
			// Dead heroes are parked at (1000, 1000, 1000) instead of being removed, so _myHeroes
			// stays aligned with the spawn-point indices.
			if (_myHeroes[i].state == HeroState.AI_DIED)
			{
				_myHeroes[i].matchObject.position = Vector3.one * 1000f;
			}
			else
			{
				_myHeroes[i].matchObject.position = _positions[0][i];
				_myHeroes[i].isTurnStart = true;
			}
		}
		_time = 0f;

		RoundEffect.allEffects.ForEach((e) =>
		{
			e.GoOn();
		});
	}

	private void _AddPropertyEffects(Hero hero)
	{
		_match.properties.ForEach((property) =>
		{
			// A positive id means side 1 and any other id means side 2. A property applies to its
			// owner side, or to both sides when its owner is 0, so a hero with id 5 gets
			// properties with owner 1 or 0.
			byte side = hero.baseData.dynamicData.id > 0 ? (byte)1 : (byte)2;
			if (side == property.owner || property.owner == 0)
			{
				var effect = hero.matchObject.AddComponent<HeroPropertyEffect>();
				effect.property = (HeroProperty)property.type;
				effect.value = property.value;
			}
		});
	}

	public void Update()
	{
		if (_proxy == null)
			return;
			
		if (_proxy.isGameOver)
			return;
			
		if (_isPaused)
			return;
			
		// While the current order runs, round time advances except during a QTE pause. Once it
		// passes maxTime, the proxy's TimeOut is called and this tick updates nothing.
		if (_proxy.isCurrentOrderOver == false)
		{
			if (!instance.match.isQtePause)
			{
				_time += deltaTime;
			}
			if (_proxy.maxTime < _time)
			{
				_proxy.TimeOut();
				return;
			}
		}

		_Update();
	}

	private void _Update()
	{
		_frameTime += deltaTime;
		// The frame index is truncated: after three ticks of 0.033333 s at rate 30, 0.099999 * 30
		// = 2.99997, which gives frame 2.
		_frame = (int)(_frameTime * GameConfig.FRAME_RATE);

		if (_isQuickly == false)
		{
			_currentFrameData = new FData() { frame = _frame };
		}

		if (_matchMO != null)
		{
			// Own behaviors update before those of all descendants. Both lists are fresh copies,
			// so behaviors added or removed during the pass don't change which ones update this
			// tick.
			_matchMO.GetComponents<MatchBehavior>().ForEach((b)=>
            {
				b.Update();
            });
		}
		if (_matchMO != null)
		{
			_matchMO.GetComponentsInChildren<MatchBehavior>().ForEach((b)=>
            {
				b.Update();
            });
		}
		if (_matchMO != null)
		{
			// Dead behaviors and objects are removed only after all updates have run.
			_matchMO.Clean();
		}

		if (_isQuickly == false)
		{
			_SendCurrentFrameData();
		}
	}

	private void _SendCurrentFrameData()
	{
		if (_currentFrameData != null && _currentFrameData.data.Count > 0)
		{
			PureMVC.Patterns.Facade.Instance.SendNotification("FIGHT_FRAME_DATA", _currentFrameData);
		}
	}

	public void AddMatchObject(MatchObject mo)
	{
		_matchMO.AddChild(mo);
	}

	public void PushFrameData(FDataItem frameData)
	{
		_currentFrameData.data.Add(frameData);
	}

	public Vector3[] GetPostions(int order)
	{
		// The order is shifted by one: -1 returns my team's points, 0 returns the opponents', and
		// 1 or more returns null.
		if (_positions.Length > order + 1)
		{
			return _positions[order + 1];
		}

		return null;
	}

	public void Pause()
	{
		_isPaused = true;
		Time.timeScale = 0f;
	}

	public void Resume()
	{
		_isPaused = false;
		Time.timeScale = 1f;
	}

	private bool _isMatchOver;

	public void MatchOver()
	{
		// Living heroes on my side switch to AI_WIN and other living heroes to AI_LOSE, while dead
		// heroes keep their state. Expedition matches outside the simulator at difficulty 1 or
		// lower also refill the winners' health and energy.
		Hero.allHeros.ForEach((h) =>
		{
			if (h.isRealMine && h.state != HeroState.AI_DIED)
			{
				if (_proxy.type == DotaType.Expedition && !GameConfig.ISSIMULATOR)
				{
					ExpeditionProxy expeditionProxy = PureMVC.Patterns.Facade.Instance.RetrieveProxy(ExpeditionProxy.NAME) as ExpeditionProxy;
					if(expeditionProxy.getExpeditionDataDown.difficulty <= 1)
					{
						h.GetComponent<HeroAI>().AddHealthAndEnergy();
					}
				}
				h.state = HeroState.AI_WIN;
				h.SetAnimationTimeScale(1f);
			}
			else if (h.isRealMine == false && h.state != HeroState.AI_DIED)
			{
				h.state = HeroState.AI_LOSE;
				h.SetAnimationTimeScale(1f);
			}
		});
		_isMatchOver = true;
	}
}
