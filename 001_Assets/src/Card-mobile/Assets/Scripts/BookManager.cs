/*
 * Keeps the book (chapter and turn) data for each mode type and answers progress questions about
 * it for the UI. _InitTpl builds chapter and turn wrappers from templates once. The server then
 * fills per-type progress through protocol 12900, and 12901 patches single turns. Every "passed"
 * query reads that progress: a turn counts as passed when its record has more than zero stars.
 * Activity and Prediction chapters are reordered by the server's current day, and the
 * UPDATE_CHAPTER and BOOK_ACTIVITY_UPDATE events tell listeners when data changes.
 */
using System;
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using Basic.View.UI;
using NetProtocol;
using PureMVC.Patterns;

/// <summary>
/// Server progress for one book type; type holds a DotaType value cast to byte and turn_data has
/// one record per reported turn.
/// </summary>
public class SeriesData
{
    public byte type;
    public int left_wipe_times;
    public List<Turn_data> turn_data;
}

public class ActivityData
{
	public byte type;
	//剩余时间
	public int left_time;
	//最大冷却时间
	public int max_time;
}

/// <summary>
/// Reached through the static instance; a second explicit construction throws in the constructor.
/// </summary>
public class BookManager : IManager
{
    /// <summary>
    /// 单个章节数据更新
    /// </summary>
    public const string UPDATE_CHAPTER = "UPDATE_CHAPTER"; public const string BOOK_ACTIVITY_UPDATE = "BOOK_ACTIVITY_UPDATE";
	/// <summary>
	/// Icon names for activity chapters, keyed by ActivityType in _activityLevelNameDic during
	/// Init.
	/// </summary>
	public const string RAGNAROK_ICON = "gods dusk";
	public const string CURSE_ICON = "cursed town";
	public const string CAVERNS_ICON = "caverns of time";
	public const string GALAXYROAD_ICON = "the milky way";
	public const string VALKYRIE_ICON = "girls fighting";

	/// <summary>
	/// Chapters grouped per type; for Activity and Prediction the inner list order is re-sorted by
	/// day, so it can differ from the flat _chapter list.
	/// </summary>
	private List <Config.BookChapters> _chapters;
    /// <summary>
    /// Every chapter in one flat list, grouped by type in the order types first appear in the
    /// templates and never re-sorted; index-based queries rely on this order.
    /// </summary>
    private List<Config.BookChapter> _chapter;
    private List<Config.BookTurn> _turns;
    /// <summary>
    /// Template-level grouping that _InitTpl builds before the Config wrappers.
    /// </summary>
    private List<TurnChapters> _all_chapters;
	private int _today;

	/// <summary>
	/// Filled only by server replies, so GetSeriesData returns null for a type until its 12900
	/// reply arrives.
	/// </summary>
	private List<SeriesData> _seriesData = new List<SeriesData>();
	private Dictionary<ActivityType, string> _activityLevelNameDic;
	/// <summary>
	/// Activity level state keyed by type_id; both the full reply (27000) and the update (27001)
	/// store into it.
	/// </summary>
	private Dictionary<int, Get_copy_active_dataDown> _activityLevelData;
	/// <summary>
	/// Cache of diamond cost per break count, filled on demand by GetEliteBreakDiamond.
	/// </summary>
	private Dictionary<int, int> _eliteBreakDic = new Dictionary<int, int>();

    private ChapterTplItem[] _chapterItems;
    private TurnTplItem[] _turnItems;
    private TurnEnemyTplItem[] _turnEnemyItems;
    /// <summary>
    /// Cache of enemy templates by turn_hero_id, filled on demand by GetTurnEnemy.
    /// </summary>
    private Dictionary<int, TurnEnemyTplItem> _turnEnemyDic = new Dictionary<int, TurnEnemyTplItem>();

	/// <summary>
	/// Turn id of the most recent turn reported by 12901 that had no earlier record; Normal updates
	/// set IsPassNormalId and any other type sets this field.
	/// </summary>
	public int IsPassEliteId;
	public int IsPassNormalId;
	public BookManager()
	{
		// The static initializer runs this constructor first while _instance is still null; any
		// later `new` finds the instance set and throws.
		if (_instance != null) {
			throw new UnityEngine.UnityException("Error: Please use instance to get BattleMapManager.");
		}
	}
	
	private static BookManager _instance = new BookManager ();

    public List<Config.BookChapters> chapters
    {
        get { return _chapters; }
    }

    public List<Config.BookChapter> chapter
    {
        get { return _chapter; }
    }

    public List<Config.BookTurn> turns
    {
        get { return _turns; }
    }

    public List<TurnChapters> all_chapters
    {
        get { return _all_chapters; }
    }

    public Dictionary<ActivityType, string> activityLevelNameDic
    {
        get { return _activityLevelNameDic; }
    }

    public Dictionary<int, Get_copy_active_dataDown> activityLevelData
    {
        get { return _activityLevelData; }
    }

	public int today
	{
		get{ return _today;}
	}
	public static BookManager instance
	{
		get { return _instance; }
	}
		
	/// <summary>
	/// Collections are allocated before _InitTpl because it appends into _chapters, _chapter and
	/// _turns. Listeners are registered after it, so replies always find the template structure in
	/// place.
	/// </summary>
	public void Init()
	{
        _activityLevelNameDic = new Dictionary<ActivityType, string>();
        _activityLevelData = new Dictionary<int, Get_copy_active_dataDown>();
        _all_chapters = new List<TurnChapters>();
        _chapters = new List<Config.BookChapters>();
		_chapter = new List<Config.BookChapter>();
		_turns = new List<Config.BookTurn>();
		_seriesData = new List<SeriesData>();
        _eliteBreakDic = new Dictionary<int, int>();
		// Day 0 is used to sort activity chapters until the server's 27004 reply supplies the real
		// day.
		_today = 0;

        _activityLevelNameDic = new Dictionary<ActivityType, string>();
        _activityLevelNameDic.Add(ActivityType.Caverns, CAVERNS_ICON);
        _activityLevelNameDic.Add(ActivityType.Curse, CURSE_ICON);
        _activityLevelNameDic.Add(ActivityType.Ragnarok, RAGNAROK_ICON);
	    _activityLevelNameDic.Add(ActivityType.Galaxyroad, GALAXYROAD_ICON);
		_activityLevelNameDic.Add(ActivityType.Valkyrie, VALKYRIE_ICON);

        _activityLevelData = new Dictionary<int, Get_copy_active_dataDown>();

        _InitTpl();
        // 协议监听
        ProtocolManager.AddListener<PtAction<Get_copy_dataDown>>(12900, _OnGetChaptersComplete);
		ProtocolManager.AddListener<PtAction<Update_copy_dataDown>>(12901, _OnUpdateChapterComplete);
		EventManager.AddListener<Action>(PlayerManager.instance, "UPDATE_PLAYER", _OnPlayerInfoUpdate);


		ProtocolManager.AddListener<PtAction<Get_copy_active_dayDown>>(27004, _OnActivityDayDown);
        ProtocolManager.AddListener<PtAction<Get_copy_active_dataDown>>(27000, _OnActivityLevelDown);
        ProtocolManager.AddListener<PtAction<Update_copy_active_dataDown>>(27001, _OnActivityLevelUpdate);
    }

    /// <summary>
    /// Removes only the listeners; cached chapter and progress data stay until Init runs again.
    /// </summary>
    public void Clear()
	{
		ProtocolManager.RemoveListener<PtAction<Get_copy_dataDown>>(12900, _OnGetChaptersComplete);
		ProtocolManager.RemoveListener<PtAction<Update_copy_dataDown>>(12901, _OnUpdateChapterComplete);
		EventManager.RemoveListener<Action>(PlayerManager.instance, "UPDATE_PLAYER", _OnPlayerInfoUpdate);


		ProtocolManager.RemoveListener<PtAction<Get_copy_active_dayDown>>(27004, _OnActivityDayDown);
		ProtocolManager.RemoveListener<PtAction<Get_copy_active_dataDown>>(27000, _OnActivityLevelDown);
        ProtocolManager.RemoveListener<PtAction<Update_copy_active_dataDown>>(27001, _OnActivityLevelUpdate);
    }

    /// <summary>
    /// Builds three layers in order: chapters grouped by type, turns attached to chapters, then the
    /// Config wrappers. For example, template chapter types [1, 1, 2] give two TurnChapters
    /// entries, the first holding two chapters.
    /// </summary>
    private void _InitTpl()
    {
        _chapterItems = Resourcer.Get<ChapterTpl>("ChapterTpl").tpls;
        _turnItems = Resourcer.Get<TurnTpl>("TurnTpl").tpls;
        _turnEnemyItems = Resourcer.Get<TurnEnemyTpl>("TurnEnemyTpl").tpls;

        _all_chapters = new List<TurnChapters>();
        Dictionary<int, TurnChapters> tmpChapsDic = new Dictionary<int, TurnChapters>();
        Dictionary<int, TurnChapter> tmpChapDic = new Dictionary<int, TurnChapter>();
        TurnChapters tmpChaps = null;
        TurnChapter tmpChap = null;
        for (int i = 0; i < _chapterItems.Length; i++)
        {
            if (tmpChapsDic.ContainsKey(_chapterItems[i].type))
            {
                tmpChaps = tmpChapsDic[_chapterItems[i].type];
            }
            else
            {
                tmpChaps = new TurnChapters(_chapterItems[i].type, _chapterItems[i].name);
                tmpChapsDic.Add(_chapterItems[i].type, tmpChaps);
                _all_chapters.Add(tmpChaps);
            }

            tmpChap = new TurnChapter(_chapterItems[i]);
            // Adding to the dictionary throws on a duplicate tplID, so chapter template ids must
            // be unique.
            tmpChapDic.Add(_chapterItems[i].tplID, tmpChap);
            tmpChaps.chapters.Add(tmpChap);
        }

        for (int i = 0; i < _turnItems.Length; i++)
        {
            // Each turn's chapter_id must match a chapter tplID, otherwise the indexer throws
            // KeyNotFoundException.
            tmpChap = tmpChapDic[_turnItems[i].chapter_id];
            // Chapters with a positive activityType get ActivityTurn wrappers; all others get
            // plain Turn.
            if (tmpChap.activityType > 0)
            {
                tmpChap.turns.Add(new ActivityTurn(_turnItems[i]));
            }
            else
            {
                tmpChap.turns.Add(new Turn(_turnItems[i]));
            }
        }

        for (int i = 0; i < _all_chapters.Count; i++)
        {
            TurnChapters allChapter = _all_chapters[i];

            Config.BookChapters bookChapters = new Config.BookChapters
            {
                type = allChapter.type
            };

            var item = new List<Config.BookItem>();
            // The BookChapters entry is added before it is filled; its chapters list is populated
            // in place below.
            _chapters.Add(bookChapters);
            for (int j = 0; j < allChapter.chapters.Count; j++)
            {
                TurnChapter tmpChapter = allChapter.chapters[j];
                Config.BookChapter bookChapter =new Config.BookChapter
                {
                    id = tmpChapter.tplID, chapter = tmpChapter, type = allChapter.type
                };

                bookChapters.chapters.Add(bookChapter);
                _chapter.Add(bookChapter);

                for (int k = 0; k < tmpChapter.turns.Count; k++)
                {
                    var tuns = new Config.BookTurn()
                    {
                        id = tmpChapter.turns[k].tplID, turn = tmpChapter.turns[k], chapter = bookChapter, type = allChapter.type
                    };
                    bookChapter.turns.Add(tuns);
                    _turns.Add(tuns);
                    item.Add(tuns);
                }
            }
        }

        // Both sorts dereference the Activity and Prediction groups without a check, so the
        // templates must contain chapters of both types.
        _SortActivityBook(DotaType.Activity,(Week)_today);
        _SortActivityBook(DotaType.Prediction, (Week)_today);
    }

    /// <summary>
    /// A missing id caches the default result of Array.Find too, so each id is searched at most
    /// once.
    /// </summary>
    public TurnEnemyTplItem GetTurnEnemy(int enemyID)
    {
        if (!_turnEnemyDic.ContainsKey(enemyID))
        {
            _turnEnemyDic.Add(enemyID, Array.Find(_turnEnemyItems, it => it.turn_hero_id == enemyID));
        }

        return _turnEnemyDic[enemyID];
    }

    /// <summary>
    /// Walks the chapter's turns in order and returns the first one with no record or zero stars.
    /// If all are passed it returns the last turn, and null for an empty chapter. It needs series
    /// data for the chapter's type to have arrived already.
    /// </summary>
    public Config.BookTurn GetChapterCurrentTurn(Config.BookChapter chapter)
    {
        var seriesData = instance.GetSeriesData(chapter.type);
        foreach (var turn in chapter.turns)
        {
            var tmpBt = turn;
            var td = seriesData.turn_data.Find(t => tmpBt.id == t.turn_id);
            if (td == null || td.star <= 0)
            {
                return tmpBt;
            }
        }
        return chapter.turns.Count > 0 ? chapter.turns[chapter.turns.Count - 1] : null;
    }

    /// <summary>
    /// Gives the chapter's position among chapters of its own type in template order, or -1 when
    /// its id is not found. This is the index that pairs elite and normal chapters.
    /// </summary>
    public int GetChapterIndex(Config.BookChapter c)
    {
        return _chapter.FindAll(item => item.type == c.type).FindIndex(item => item.id == c.id);
    }

    /// <summary>
    /// Scans the type's whole server turn list, not just this chapter's turns, and returns the
    /// first index whose record is null or has zero stars. When none qualify it returns the
    /// chapter's last turn index, or -1 for an empty chapter.
    /// </summary>
    public int GetChapterCurrentTurnIndex(Config.BookChapter chapter)
    {
        var seriesData = instance.GetSeriesData(chapter.type);
        for (var i = 0; i < seriesData.turn_data.Count; i++)
        {
            if (seriesData.turn_data[i] == null || seriesData.turn_data[i].star <= 0)
            {
                return i;
            }
        }
        return chapter.turns.Count > 0 ? chapter.turns.Count - 1 : -1;
    }

    /// <summary>
    /// Returns false before series data arrives, and also when the type has no records.
    /// </summary>
    public bool IsTurnPassed(Config.BookTurn bt)
    {
        var sd = instance.GetSeriesData(bt.type);
        if (sd != null && sd.turn_data.Count > 0)
        {
            var data = sd.turn_data.Find(t => t.turn_id == bt.id);
            return data != null && data.star > 0;
        }
        return false;
    }

    /// <summary>
    /// A pre_turn of 0 or less means there is no prerequisite, so the turn counts as unlocked.
    /// </summary>
    public bool IsPreTurnPassed(Config.BookTurn bt)
    {
        if (bt.turn.tpl.pre_turn > 0)
        {
            return IsTurnPassed(instance.turns.Find(it => it.id == bt.turn.tpl.pre_turn));
        }
        return true;
    }
    //前置关卡是否通关
    public bool IsLastTurnPassed(Config.BookTurn bt)
    {
        // Both index 0 (first turn) and -1 (turn not in its chapter) fall into the early true
        // branch below.
        var turnIdx = bt.chapter.turns.IndexOf(bt);

        if (turnIdx <= 0)
        {
            return true;
        }
        var tData = instance.GetTurnData(bt.chapter.turns[turnIdx - 1]);
        return tData != null && tData.star > 0;
    }

	public bool IsRelatedNormalChapterPassed(Config.BookChapter bc)
    {
		var chapterIndex = GetChapterIndex (bc);
		return IsRelatedNormalChapterPassed (chapterIndex);
	}

	/// <summary>
	/// Elite chapter n is paired with normal chapter n. It passes when that normal chapter's last
	/// turn has stars, and an index beyond the normal chapter count throws.
	/// </summary>
	public bool IsRelatedNormalChapterPassed(int eliteIndex)
	{
		var bc = _chapter.FindAll (item => item.type == DotaType.Normal) [eliteIndex];
		var tData = GetTurnData (bc.turns [bc.turns.Count - 1]);
		return tData != null && tData.star > 0;
	}

    /// <summary>
    /// Index is a position among chapters of that type in flat template order; an out-of-range
    /// index throws.
    /// </summary>
    public Config.BookChapter GetChapter(DotaType type, int index)
    {
        var tempChapters = chapter.FindAll(cs => cs.type == type);
        return tempChapters[index];
    }

    /// <summary>
    /// Finds the elite break template whose break_num equals the given count and caches its diamond
    /// cost per count.
    /// </summary>
    public int GetEliteBreakDiamond(int time)
    {
        if (!_eliteBreakDic.ContainsKey(time))
        {
            _eliteBreakDic.Add(time,
                Array.Find(TPLManager.instance.eliteBreakTplItems, item => item.break_num == time).diamond);
        }
        return _eliteBreakDic[time];
    }


	/// <summary>
	/// Copies the update into the full-data type so both messages share one dictionary entry per
	/// type_id. Unlike the full reply, it dispatches no event.
	/// </summary>
	private void _OnActivityLevelUpdate(int errCode,Update_copy_active_dataDown down = null)
    {
        if (errCode == (int)ErrCode.EC_Success)
        {
			Get_copy_active_dataDown d = new Get_copy_active_dataDown ();
			d.type_id = down.type_id;
			d.remain_time = down.remain_time;
			d.times = down.times;
			if (!_activityLevelData.ContainsKey ((int)down.type_id)) {
				_activityLevelData.Add ((int)d.type_id, d);
			} else {
				_activityLevelData [(int)d.type_id] = d;
			}
        }
        else
        {
        Log.Debug("获取" + errCode);
        }
    }

	private void _OnActivityLevelDown(int errCode,Get_copy_active_dataDown down = null)
    {
        if (errCode == (int)ErrCode.EC_Success)
        {
            if (!_activityLevelData.ContainsKey((int)down.type_id))
            {
                _activityLevelData.Add((int)down.type_id, down);
            }
            else
            {
                _activityLevelData[(int)down.type_id] = down;
            }
            // Listeners read the refreshed remaining time and count from activityLevelData.
            EventManager.Dispatch(instance, "UPDATE_ACTIVITY_TIME_DATA");
        }
        else
        {
            Log.Debug("获取" + errCode);
        }
    }

	/// <summary>
	/// Failure codes are ignored, so _today and the chapter order keep their previous values.
	/// </summary>
	private void _OnActivityDayDown(int errCode,Get_copy_active_dayDown down = null)
    {
		if(errCode==(int)ErrCode.EC_Success){
			_today = down.day;

			_SortActivityBook(DotaType.Activity,(Week)_today);
			_SortActivityBook(DotaType.Prediction, (Week)_today);
	        EventManager.Dispatch(instance, "BOOK_ACTIVITY_UPDATE");
	        // Both events fire after the re-sort, so listeners see the new day's order.
	        EventManager.Dispatch(instance, "BOOK_GUILD_EXPEDITION_UPDATE");
		}
	}

    /// <summary>
    /// Moves chapters open on the given week day ahead of closed ones and treats any two in the
    /// same group as equal. It changes only the per-type list in _chapters, so GetNextPage and
    /// GetPrePage follow this order while _chapter does not.
    /// </summary>
    public void _SortActivityBook(DotaType type,Week week)
    {
        Config.BookChapters target = _chapters.Find(cs => cs.type == type);
        List<Config.BookChapter> chapters = target.chapters;
        chapters.Sort(delegate(Config.BookChapter l, Config.BookChapter r)
        {
            bool ltoday = l.chapter.openDay.Contains(week);
            bool rtoday = r.chapter.openDay.Contains(week);
            if (ltoday && !rtoday)
            {
                return -1;
            }
            else if (!ltoday && rtoday)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        });
    }

	/// <summary>
	/// Patches one turn inside the type's existing series data, so the full 12900 reply for that
	/// type must have been received first.
	/// </summary>
	private void _OnUpdateChapterComplete(int errCode, Update_copy_dataDown down = null)
	{
		var seriesData = _seriesData.Find (s=>s.type==down.type);
		var tData=seriesData.turn_data.Find(t=>t.turn_id==down.turn_id);
		// A turn with no previous record is treated as newly reached, and its id is stored in
		// IsPassNormalId or IsPassEliteId.
		if(tData==null){
			tData=new Turn_data ();
			seriesData.turn_data.Add (tData);
            if (down.type == (int)DotaType.Normal)
            {
                IsPassNormalId = down.turn_id;
            }
		    else
            {
                IsPassEliteId = down.turn_id;
            }
		}
		tData.turn_id = down.turn_id;
		tData.star = down.star;
		tData.wipe_times_today = down.wipe_times_today;
        tData.break_times_today = down.break_times_today;
		EventManager.Dispatch (instance,UPDATE_CHAPTER);
	}

	private void _OnGetChaptersComplete(int errCode, Get_copy_dataDown down = null)
	{

		if (errCode == (int)ErrCode.EC_Success) {
			if (_seriesData.Exists (item => item.type == down.type)) {
				var found = _seriesData.Find (item => item.type == down.type);
				found.left_wipe_times = down.left_wipe_times;
				// Copies the incoming list so later 12901 patches change this copy, not the
				// protocol object.
				found.turn_data = new List<Turn_data > (down.turn_data);
			} else {
				_seriesData.Add (new SeriesData {
					type = down.type,
					left_wipe_times = down.left_wipe_times,
					turn_data = new List<Turn_data > (down.turn_data)
				});
			}
			// The wipe count is shared: each reply overwrites left_wipe_times on every type, not
			// just the one received.
			_seriesData.ForEach (item => { item.left_wipe_times = down.left_wipe_times; });
			EventManager.Dispatch (instance, UPDATE_CHAPTER);
		} else {
			Log.Debug("Error: Get BattleMap Information Error.");
		}
				
	}

    /// <summary>
    /// Uses the per-type list order from _chapters and returns null after the last chapter. A page
    /// not found gives -1 + 1 = 0 and so returns the first chapter.
    /// </summary>
    public Config.BookChapter GetNextPage(Config.BookChapter page)
    {
        var nextIndex = _chapters.Find(item => item.type == page.type).chapters.FindIndex(item=>item.id==page.id) + 1;
        if (nextIndex < _chapters.Find(item=>item.type==page.type).chapters.Count)
        {
            return _chapters.Find(item => item.type == page.type).chapters[nextIndex];
        }
       return null;
    }

    /// <summary>
    /// Returns null before the first chapter; a page not found gives -1 - 1 = -2, which also
    /// returns null.
    /// </summary>
    public Config.BookChapter GetPrePage(Config.BookChapter page)
    {

        var nextIndex = _chapters.Find(item => item.type == page.type).chapters.FindIndex(item => item.id == page.id) - 1;
        if (nextIndex < 0)
        {
            return null;
        }
        return _chapters.Find(item => item.type == page.type).chapters[nextIndex];
    }

	public List<SeriesData> seriesData {
		get{ return _seriesData;}
	}
	public SeriesData GetSeriesData(DotaType type)
	{
		return _seriesData.Find (s => s.type == (byte)type);
	}

	public Turn_data GetTurnData(Config.BookTurn turn)
	{
		var seriesData = GetSeriesData(turn.type);
		if (seriesData != null)
		{
		    return seriesData.turn_data.Find(t => t.turn_id == turn.id);
		}
		return null;
	}

    public Turn_data GetTurnData(DotaType type, int id)
    {
        var seriesData = GetSeriesData(type);
        if (seriesData != null)
        {
            return seriesData.turn_data.Find(t => t.turn_id == id);
        }
        return null;
    }


    public Config.BookTurn GetBookTurn(int id)
    {
        return _turns.Find(t => t.id == id);
    }


    public Config.BookChapter FindChapter(DotaType type,int id)
    {
        return instance.chapter.Find(c => c.type == type && c.id == id);
    }


    /// <summary>
    /// Elite chapters are located by subtracting the Normal chapter count from the flat index,
    /// which relies on Normal chapters preceding Elite in _chapter. With 10 normal chapters, flat
    /// index 10 gives 0 and returns true as the first elite chapter, while index 11 checks the
    /// chapter at flat index 10.
    /// </summary>
    public bool IsPreChapterPassed(Config.BookChapter chapter)
    {

        var chapterIdx = instance.chapter.IndexOf(chapter);
        if (chapter.type == DotaType.Elite)
        {
            if (chapterIdx - instance.all_chapters.Find(item=>item.type == DotaType.Normal).chapters.Count > 0)
            {
                // The previous flat entry is checked, so the prerequisite is the prior chapter of
                // the same type in template order.
                return IsChapterPassed(instance.chapter[chapterIdx - 1]);
            }
            else if (chapterIdx - instance.all_chapters.Find(item => item.type == DotaType.Normal).chapters.Count > -1)
            {
                return true;
            }
        }
        else
        {
            if (chapterIdx > 0)
            {
                return IsChapterPassed(instance.chapter[chapterIdx - 1]);
            }
            else if (chapterIdx > -1)
            {
                return true;
            }
        }

        // Reached when the chapter is not in the flat list, or lies before the Normal block for
        // Elite.
        return false;
    }

    /// <summary>
    /// A chapter is passed when its last turn's record has stars; before series data arrives it is
    /// never passed.
    /// </summary>
    public bool IsChapterPassed(Config.BookChapter chapter)
    {
   
        var sd = instance.GetSeriesData(chapter.type);
        if (sd != null && sd.turn_data.Count > 0)
        {
            var data =
                sd.turn_data.Find(t => t.turn_id == chapter.turns[chapter.turns.Count - 1].id);
            return data != null && data.star > 0;
        }
        return false;
    }

    public bool IsChapterPassed(DotaType type,int id)
    {
        var chapter = instance.FindChapter(type, id);
        return chapter != null && IsChapterPassed(chapter);
    }

    //获取章节第一个战斗是否通关
    public bool IsChapterFirstTurnPassed(Config.BookChapter chapter)
    {
        var sd = instance.GetSeriesData(chapter.type);
        if (sd != null)
        {
            var data =
                sd.turn_data.Find(t => t.turn_id == chapter.turns[0].id);
            return data != null && data.star > 0;
        }
        return false;
    }

    /// <summary>
    /// Forwards the player update as a PureMVC notification so book views refresh, for example
    /// after a level change that moves level limits.
    /// </summary>
    private void _OnPlayerInfoUpdate()
    {
        Facade.Instance.SendNotification("BOOK_UPDATE");
    }

    /// <summary>
    /// Counts progress as the number of turn records and walks chapters adding their turn counts.
    /// The first chapter whose running total exceeds the record count, or the last chapter, is
    /// current. With 5, 5 and 5 turns and 7 records, i=0 gives 5 (not above 7) and i=1 gives 10, so
    /// chapter 1 is current.
    /// </summary>
    public Config.BookChapter GetCurrentChapter(DotaType type)
    {
        var sd = instance.GetSeriesData(type);
       

        if (sd != null)
        {
            //计算总和
            int total = 0;

            List<Config.BookChapter> chapters;
            chapters = _chapter.FindAll(item => item.type == type);

            switch (type)
            {
                case DotaType.Normal:
                    for (int i = 0; i < chapters.Count; i++)
                    {
                        total += chapters[i].turns.Count;
                        if (total > sd.turn_data.Count||i==chapters.Count-1)
                        {
                            // If the player's level is below the reached chapter's limit, the
                            // previous chapter is returned instead.
                            if (chapters[i].chapter.levelLimit > PlayerManager.me.playerLevel)
                            {
                                return chapters[i - 1];
                            }
                            else
                            {
                                return chapters[i];
                            }

                        }
                    }
                    break;
                case DotaType.Elite:
                    for (int i = 0; i < chapters.Count; i++)
                    {
                        total += chapters[i].turns.Count;
                        if (total > sd.turn_data.Count || i == chapters.Count - 1)
                        {
                            // Elite chapters also need the normal chapter at the same position
                            // passed, otherwise the previous elite chapter is returned.
                            if (chapters[i].chapter.levelLimit <= PlayerManager.me.playerLevel && IsRelatedNormalChapterPassed(chapters[i]))
                            {
                                return chapters[i];

                            }
                            return chapters[i - 1];
                        }
                    }
                    break;
            }
        }
        // Without series data, or for types other than Normal and Elite, the first chapter of the
        // type is returned.
        return  _chapter.FindAll(item=>item.type==type)[0];
    }

    /// <summary>
    /// Uses the same cumulative walk as GetCurrentChapter but returns the prefix of chapters up to
    /// the reached one. With 5, 5 and 5 turns and 7 records that is the first two chapters, or only
    /// the first when the level limit of chapter 1 is not met.
    /// </summary>
    public List<Config.BookChapter> GetCanFightChapter(DotaType type)
    {
        var sd = instance.GetSeriesData(type);


        if (sd != null)
        {
            //计算总和
            int total = 0;

            List<Config.BookChapter> chapters;
            chapters = _chapter.FindAll(item => item.type == type);

            switch (type)
            {
                case DotaType.Normal:
                    for (int i = 0; i < chapters.Count; i++)
                    {
                        total += chapters[i].turns.Count;
                        if (total > sd.turn_data.Count || i == chapters.Count - 1)
                        {
                            if (chapters[i].chapter.levelLimit > PlayerManager.me.playerLevel)
                            {
                                return chapters.GetRange(0, i);
                            }
                            else
                            {
                                return chapters.GetRange(0, i+1);
                            }

                        }
                    }
                    break;
                case DotaType.Elite:
                    for (int i = 0; i < chapters.Count; i++)
                    {
                        total += chapters[i].turns.Count;
                        if (total > sd.turn_data.Count || i == chapters.Count - 1)
                        {
                            if (chapters[i].chapter.levelLimit <= PlayerManager.me.playerLevel && IsRelatedNormalChapterPassed(chapters[i]))
                            {
                                return chapters.GetRange(0, i + 1);

                            }
                            // When the first elite chapter fails its checks, i is 0 and the result
                            // is an empty list.
                            return chapters.GetRange(0, i);
                        }
                    }
                    break;
            }
        }

        // The fallback allows only the first chapter of the type.
        return _chapter.FindAll(item => item.type == type).GetRange(0,1);
    }

	/// <summary>
	/// Asks the server for the current day with no body; the reply reaches _OnActivityDayDown,
	/// which re-sorts activity chapters.
	/// </summary>
	public void SendToGetToday()
    {
        ProtocolManager.Send(27004, null);
    }
}
