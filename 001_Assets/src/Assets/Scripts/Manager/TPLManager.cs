/*
 * Holds the game's configuration tables in memory and keeps them in step with the versions the
 * server announces. Init registers a response handler for each table and then asks for the
 * server's version list. The reply is compared with a locally stored version list. Each table
 * whose version is new or missing is requested from the server, and the rest are read from local
 * resources. Each table handler replaces its in-memory array and writes it back under the table's
 * name, and SaveTplVersion stores the server's version list. Callers read tables through the
 * singleton's read-only properties, and box contents are parsed on demand and cached per id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Basic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using JsonFx.Json;

/// <summary>
/// Shared holder of the configuration tables, reached through instance. Table fields stay null
/// until _LoadTpls or a server reply fills them, so readers should not rely on data before
/// isVersionChecked is true and any requested downloads have answered.
/// </summary>
public class TPLManager : IManager
{
    /// <summary>
    /// Version list from the last successful UPDATE_TPL_DOWN reply. _CheckTplVersion reads it and
    /// SaveTplVersion writes it to storage.
    /// </summary>
    TplVersion[] _serverTplVersion;
    /// <summary>
    /// Version list read back from storage or from the bundled resource. It is null when none of
    /// the sources tried in _ReadLocalTplVersion yields data, and then every table the server names
    /// counts as outdated.
    /// </summary>
    TplVersion[] _localTplVersion;

    /// <summary>
    /// Names of tables to fetch from the server instead of local resources. _CheckTplVersion
    /// rebuilds it and InitWhenSimulator sets it empty. It is null until one of those runs, so
    /// _LoadTpls and SaveTplVersion need one of them called first.
    /// </summary>
    List<string> _shouldUpdateTpls;

    /// <summary>
    /// Becomes true only after a successful version reply has been compared and _LoadTpls has
    /// issued its loads and requests. Init sets it back to false.
    /// </summary>
    bool _isVersionChecked = false;

    /// <summary>
    /// Lets callers poll whether the version check has finished, without being able to change it.
    /// </summary>
    public bool isVersionChecked
    {
        get 
        {
            return _isVersionChecked;
        }
    }
    /// <summary>
    /// In-memory tables, each filled either from local resources in _LoadTpls or by its server
    /// handler below. Handlers assign a new array instead of editing the old one, so a caller
    /// holding an earlier reference from a property keeps the older data.
    /// </summary>
    EliteBreakTplItem[]      _eliteBreakTplItems;
    EnchantingTplItem[]      _enchantingTplItems;
    SkillTplItem[]           _skillTplTplItems;
    EquipTplItem[]           _equipTplItems;
    HeroToStone[]            _heroToStoneTplItems;
    HornList[]               _horntplItems;
    GoodsEntity[]            _goodstplItems;
    EquipColor[]             _colorTplItems;
    GuideHeroIdTPlItem[]     _guideHeroIdTplItems;
    LotteryGoodsTplItem[]    _lotteryGoodsTplItems;
    VipTplItem[]             _vipTplItems;
    PlayerLevelUpTplItem[]   _playerLevelUpTplItems;
    OpenLimitTplItem[]       _openLimitTplItems;
    RewardItem[]        _pvpRewardTplItems;
    ShopBossSpeakTplItem[]   _shopBossSpeakTplItems;
    CoinExchangeItem[]       _coinExchangeItems;
    PhyStrengthExchangeItem[]  _phyStrengthExchangeItems;
    ShopCommodity[]         _shopCommodityTplItems;
    Tasklist[]              _taskTplItems;
    VIPIntroduction[]       _vipIntroductionTplItems;
    ActivityRewardItem[]    _activityRewardTplItems;
    Activity[]              _newActivityTplItems;
    FlashCardTplItem[]      _flashCardTplItems;
    SevenDaysTplItem[]      _sevenDaysTplItems;
    QteTplItem[]            _qteTplItems;
    HeroBgTplItem[]         _heroBgTplitmes;
    BoxLotteryTplItem[]     _boxLotteryTplItem;

    /// <summary>
    /// Cache of parsed box contents keyed by box id, filled on demand by GetBoxLotteryItems. Only
    /// Init creates it.
    /// </summary>
    Dictionary<int, List<ItemGoods>> _boxLotteryItems;

    /// <summary>
    /// Created eagerly by the static initializer. The getter below creates a new one only if this
    /// field has been set to null.
    /// </summary>
    private static TPLManager _instance = new TPLManager();
    public static TPLManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TPLManager();
            }
            return _instance;
        }
    }
    /// <summary>
    /// Each table property returns the current array reference. It may be null before loading and
    /// changes whenever _LoadTpls or the matching handler assigns a new array.
    /// </summary>
    public EliteBreakTplItem[]     eliteBreakTplItems
    {
        get
        {
            return _eliteBreakTplItems;
        }
    }
    public EnchantingTplItem[]     enchantingTplItems
    {
        get
        {
            return _enchantingTplItems;
        }
    }
    public SkillTplItem[]          skillTplTplItems
    {
        get
        {
            return _skillTplTplItems;
        }
    }
    public EquipTplItem[]          equipTplItems
    {
        get
        {
            return _equipTplItems;
        }
    }
    public HeroToStone[]            heroToStoneTplItems
    {
        get
        {
            return _heroToStoneTplItems;
        }
    }
    public HornList[]              horntplItems
    {
        get
        {
            return _horntplItems;
        }
    }
    public GoodsEntity[]           goodstplItems
    {
        get
        {
            return _goodstplItems;
        }
    }
    public EquipColor[]            colorTplItems
    {
        get
        {
            return _colorTplItems;
        }
    }
    public GuideHeroIdTPlItem[]    guideHeroIdTplItems
    {
        get
        {
            return _guideHeroIdTplItems;
        }
    }
    public LotteryGoodsTplItem[]   lotteryGoodsTplItems
    {
        get
        {
            return _lotteryGoodsTplItems;
        }
    }
    public VipTplItem[]            vipTplItems
    {
        get
        {
            return _vipTplItems;
        }
    }
    public PlayerLevelUpTplItem[]  playerLevelUpTplItems
    {
        get
        {
            return _playerLevelUpTplItems;
        }
    }
    public OpenLimitTplItem[]      openLimitTplItems
    {
        get
        {
            return _openLimitTplItems;
        }
    }
    public RewardItem[]       pvpRewardTplItems
    {
        get
        {
            return _pvpRewardTplItems;
        }
    }
    public ShopBossSpeakTplItem[]  shopBossSpeakTplItems
    {
        get
        {
            return _shopBossSpeakTplItems;
        }
    }
    public CoinExchangeItem[]      coinExchangeItems
    {
        get
        {
            return _coinExchangeItems;
        }
    }
    public PhyStrengthExchangeItem[]    phyStrengthExchangeItems
    {
        get
        {
            return _phyStrengthExchangeItems;
        }
    }
    public ShopCommodity[]        shopCommodityTplItems
    {
        get
        {
            return _shopCommodityTplItems;
        }
    }
    public Tasklist[] taskTplItems
    {
        get
        {
            return _taskTplItems;
        }
    }
    public VIPIntroduction[] vipIntroductionTplItems
    {
        get
        {
            return _vipIntroductionTplItems;
        }
    }
    public ActivityRewardItem[] activityRewardTplItems
    {
        get
        {
            return _activityRewardTplItems;
        }
    }
    public Activity[] newActivityTplItems
    {
        get
        {
            return _newActivityTplItems;
        }
    }
    public FlashCardTplItem[] flashCardTplItems
    {
        get
        {
            return _flashCardTplItems;
        }
    }
    public SevenDaysTplItem[] sevenDaysTplItems
    {
        get
        {
            return _sevenDaysTplItems;
        }
    }
    public QteTplItem[] qteTplItems
    {
        get
        {
            return _qteTplItems;
        }
    }
    public HeroBgTplItem[]      heroBgTplitmes
    {
        get
        {
            return _heroBgTplitmes;
        }
    }

    public BoxLotteryTplItem[]      boxLotteryTplItem
    {
        get
        {
            return _boxLotteryTplItem;
        }
    }
    /// <summary>
    /// Listeners must be in place before the version request at the end is sent, or the reply would
    /// have no handler. Calling Init again empties the box cache and clears the checked flag. The
    /// table requests later sent from _LoadTpls use these same command ids, so each reply is routed
    /// to the handler registered here for that id.
    /// </summary>
    public void Init()
    {
        // Must exist before GetBoxLotteryItems runs, since that method indexes the dictionary
        // without a null check.
        _boxLotteryItems = new Dictionary<int, List<ItemGoods>>();
        _isVersionChecked = false;

        // The version reply drives everything else: its handler compares versions and then loads
        // or requests each table.
        ProtocolManager.AddListener<PtAction<UpdateTplDown[]>>((int)NetProtocol.CMD.UPDATE_TPL_DOWN, 
                                            _OnUpdateTplDown);

        ProtocolManager.AddListener<PtAction<EliteBreakTplItem[]>>((int)NetProtocol.CMD.ELITE_TPL_UPDATE,
                                          _OnEliteTplUpdate);

        // The enchanting, skill, equipment and shop handlers receive separate Down row types and
        // copy them into the stored item types. Most other handlers receive the stored type
        // directly.
        ProtocolManager.AddListener<PtAction<EnchantingTplDown[]>>((int)NetProtocol.CMD.ENCHANTING_TPL_UPDATE,
                                                                    _OnEnchantingTplUpdate);
        ProtocolManager.AddListener<PtAction<SkillTplDown[]>>((int)NetProtocol.CMD.SKILL_TPL_UPDATE,
                                                                    _OnSkillTplUpdate);
        ProtocolManager.AddListener<PtAction<EquipTplDown[]>>((int)NetProtocol.CMD.EQUIP_TPL_UPDATE,
                                                                    _OnEquipTplUpdate);

        ProtocolManager.AddListener<PtAction<HeroToStone[]>>((int)NetProtocol.CMD.HERO_TO_STONE_TPL_UPDATE,
                                                                    _OnHeroToStoneTplUpdate);

        ProtocolManager.AddListener<PtAction<HornList[]>>((int)NetProtocol.CMD.HORN_TPL_UPDATE,
                                                                    _OnHornUpdate);

        ProtocolManager.AddListener<PtAction<GoodsEntity[]>>((int)NetProtocol.CMD.GOODS_TPL_UPDATE,
                                                                    _OnGoodsTplUpdate);

        ProtocolManager.AddListener<PtAction<EquipColor[]>>((int)NetProtocol.CMD.COLOR_TPL_UPDATE,
                                                                    _OnColorTplUpdate);

        ProtocolManager.AddListener<PtAction<GuideHeroIdTPlItem[]>>((int)NetProtocol.CMD.GUIDE_HEROID_TPL_UPDATE,
                                                                    _OnGuideHeroTplUpdate);

        ProtocolManager.AddListener<PtAction<LotteryGoodsTplItem[]>>((int)NetProtocol.CMD.LOTTERYGOODS_TPL_UPDATE,
                                                                    _OnLotteryGoodsTplUpdate);

        ProtocolManager.AddListener<PtAction<VipTplItem[]>>((int)NetProtocol.CMD.VIP_TPL_UPDATE,
                                                                    _OnVipTplUpdate);
        ProtocolManager.AddListener<PtAction<PlayerLevelUpTplItem[]>>((int)NetProtocol.CMD.PLAYERLEVELUP_TPL_UPDATE,
                                                                    _OnPlayerLevelTplUpdate);

        ProtocolManager.AddListener<PtAction<OpenLimitTplItem[]>>((int)NetProtocol.CMD.OPEN_LIMIT_TPL_UPDATE,
                                                                    _OnOpenLimitTplUpdate);
        ProtocolManager.AddListener<PtAction<RewardItem[]>>((int)NetProtocol.CMD.PVP_REWARD_TPL_UPDATE,
                                                                    _OnPVPRewardTplUpdate);
        ProtocolManager.AddListener<PtAction<ShopBossSpeakTplItem[]>>((int)NetProtocol.CMD.SHOP_BOSS_SPEAK_TPL_UPDATE,
                                                                    _OnShopBossSpeakTplUpdate);
        ProtocolManager.AddListener<PtAction<CoinExchangeItem[]>>((int)NetProtocol.CMD.COIN_EXCHANGE_TPL_UPDATE,
                                                                    _OnCoinExchangeTplUpdate);
        ProtocolManager.AddListener<PtAction<PhyStrengthExchangeItem[]>>((int)NetProtocol.CMD.PS_EXCHANGE_TPL_UPDATE,
                                                                    _OnPsExchangeTplUpdate);
        ProtocolManager.AddListener<PtAction<ShopCommodityTplDown[]>>((int)NetProtocol.CMD.SHOPCOMMODITY_TPL_UPDATE,
                                                                    _OnShopCommodityUpdate);
        ProtocolManager.AddListener<PtAction<Tasklist[]>>((int)NetProtocol.CMD.TASKLIST_TPL_UPDATE,
                                                                    _OnTaskTplUpdate);
        ProtocolManager.AddListener<PtAction<VIPIntroduction[]>>((int)NetProtocol.CMD.VIPINTRODUCTION_TPL_UPDATE,
                                                                    _OnVipIntroductionTplUpdate);
        ProtocolManager.AddListener<PtAction<ActivityRewardItem[]>>((int)NetProtocol.CMD.ACTIVITYREWARD_TPL_UPDATE,
                                                                    _OnActivityRewardTplUpdate);
        ProtocolManager.AddListener<PtAction<Activity[]>>((int)NetProtocol.CMD.NEW_ACTIVITY_TPL_UPDATE,
                                                                    _OnNewActivityTplUpdate);
        ProtocolManager.AddListener<PtAction<FlashCardTplItem[]>>((int)NetProtocol.CMD.FLASHCARD_TPL_UPDATE,
                                                                    _OnFlashCardTplItemsUpdate);
        ProtocolManager.AddListener<PtAction<SevenDaysTplItem[]>>((int)NetProtocol.CMD.SEVENDAYS_TPL_UPDATE,
            _OnSevenDaysTPLUpdate);
        ProtocolManager.AddListener<PtAction<QteTplItem[]>>((int)NetProtocol.CMD.QTE_TPL_UPDATE,
            _OnQteTPLUpdate);
        ProtocolManager.AddListener<PtAction<BoxLotteryTplItem[]>>((int)NetProtocol.CMD.BOX_TPL_UPDATE,
            _OnBoxLotteryTplUpdate);

        // Sent with no payload. The reply arrives at _OnUpdateTplDown and starts the version
        // check.
        ProtocolManager.Send((int)NetProtocol.CMD.UPDATE_TPL_DOWN, null);
    }

    /// <summary>
    /// Unregisters handlers using the same command id and method pairs as Init. Table arrays,
    /// version lists and isVersionChecked are left as they are, so data loaded earlier stays
    /// readable after Clear.
    /// </summary>
    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<UpdateTplDown[]>>((int)NetProtocol.CMD.UPDATE_TPL_DOWN,
                                           _OnUpdateTplDown);

        ProtocolManager.RemoveListener<PtAction<EliteBreakTplItem[]>>((int)NetProtocol.CMD.ELITE_TPL_UPDATE,
                                          _OnEliteTplUpdate);

        ProtocolManager.RemoveListener<PtAction<EnchantingTplDown[]>>((int)NetProtocol.CMD.ENCHANTING_TPL_UPDATE,
                                                                    _OnEnchantingTplUpdate);
        ProtocolManager.RemoveListener<PtAction<SkillTplDown[]>>((int)NetProtocol.CMD.SKILL_TPL_UPDATE,
                                                                    _OnSkillTplUpdate);
        ProtocolManager.RemoveListener<PtAction<EquipTplDown[]>>((int)NetProtocol.CMD.EQUIP_TPL_UPDATE,
                                                                    _OnEquipTplUpdate);

        ProtocolManager.RemoveListener<PtAction<HeroToStone[]>>((int)NetProtocol.CMD.HERO_TO_STONE_TPL_UPDATE,
                                                                    _OnHeroToStoneTplUpdate);

        ProtocolManager.RemoveListener<PtAction<HornList[]>>((int)NetProtocol.CMD.HORN_TPL_UPDATE,
                                                                    _OnHornUpdate);

        ProtocolManager.RemoveListener<PtAction<GoodsEntity[]>>((int)NetProtocol.CMD.GOODS_TPL_UPDATE,
                                                                    _OnGoodsTplUpdate);

        ProtocolManager.RemoveListener<PtAction<EquipColor[]>>((int)NetProtocol.CMD.COLOR_TPL_UPDATE,
                                                                    _OnColorTplUpdate);

        ProtocolManager.RemoveListener<PtAction<GuideHeroIdTPlItem[]>>((int)NetProtocol.CMD.GUIDE_HEROID_TPL_UPDATE,
                                                                    _OnGuideHeroTplUpdate);

        ProtocolManager.RemoveListener<PtAction<LotteryGoodsTplItem[]>>((int)NetProtocol.CMD.LOTTERYGOODS_TPL_UPDATE,
                                                                    _OnLotteryGoodsTplUpdate);

        ProtocolManager.RemoveListener<PtAction<VipTplItem[]>>((int)NetProtocol.CMD.VIP_TPL_UPDATE,
                                                                    _OnVipTplUpdate);
        ProtocolManager.RemoveListener<PtAction<PlayerLevelUpTplItem[]>>((int)NetProtocol.CMD.PLAYERLEVELUP_TPL_UPDATE,
                                                                    _OnPlayerLevelTplUpdate);

        ProtocolManager.RemoveListener<PtAction<OpenLimitTplItem[]>>((int)NetProtocol.CMD.OPEN_LIMIT_TPL_UPDATE,
                                                                    _OnOpenLimitTplUpdate);
        ProtocolManager.RemoveListener<PtAction<RewardItem[]>>((int)NetProtocol.CMD.PVP_REWARD_TPL_UPDATE,
                                                                    _OnPVPRewardTplUpdate);
        ProtocolManager.RemoveListener<PtAction<ShopBossSpeakTplItem[]>>((int)NetProtocol.CMD.SHOP_BOSS_SPEAK_TPL_UPDATE,
                                                                    _OnShopBossSpeakTplUpdate);
        ProtocolManager.RemoveListener<PtAction<CoinExchangeItem[]>>((int)NetProtocol.CMD.COIN_EXCHANGE_TPL_UPDATE,
                                                                    _OnCoinExchangeTplUpdate);
        ProtocolManager.RemoveListener<PtAction<PhyStrengthExchangeItem[]>>((int)NetProtocol.CMD.PS_EXCHANGE_TPL_UPDATE,
                                                                    _OnPsExchangeTplUpdate);
        ProtocolManager.RemoveListener<PtAction<ShopCommodityTplDown[]>>((int)NetProtocol.CMD.SHOPCOMMODITY_TPL_UPDATE,
                                                                    _OnShopCommodityUpdate);
        ProtocolManager.RemoveListener<PtAction<Tasklist[]>>((int)NetProtocol.CMD.TASKLIST_TPL_UPDATE,
                                                                    _OnTaskTplUpdate);
        ProtocolManager.RemoveListener<PtAction<VIPIntroduction[]>>((int)NetProtocol.CMD.VIPINTRODUCTION_TPL_UPDATE,
                                                                    _OnVipIntroductionTplUpdate);
        ProtocolManager.RemoveListener<PtAction<ActivityRewardItem[]>>((int)NetProtocol.CMD.ACTIVITYREWARD_TPL_UPDATE,
                                                            _OnActivityRewardTplUpdate);
        ProtocolManager.RemoveListener<PtAction<Activity[]>>((int)NetProtocol.CMD.NEW_ACTIVITY_TPL_UPDATE,
                                                            _OnNewActivityTplUpdate);
        ProtocolManager.RemoveListener<PtAction<FlashCardTplItem[]>>((int)NetProtocol.CMD.FLASHCARD_TPL_UPDATE,
                                                            _OnFlashCardTplItemsUpdate);
        ProtocolManager.RemoveListener<PtAction<SevenDaysTplItem[]>>((int)NetProtocol.CMD.SEVENDAYS_TPL_UPDATE,
            _OnSevenDaysTPLUpdate);
        ProtocolManager.RemoveListener<PtAction<QteTplItem[]>>((int)NetProtocol.CMD.QTE_TPL_UPDATE, _OnQteTPLUpdate);
    }
    /// <summary>
    /// On success, turns each reply row into a TplVersion, then runs the check and the load in that
    /// order, because _LoadTpls reads _shouldUpdateTpls and only _CheckTplVersion fills it. down is
    /// read whenever errCode is 0, so the reply is expected to carry an array then. On a non-zero
    /// code only an error is logged, no table is loaded and isVersionChecked stays false.
    /// </summary>
    void _OnUpdateTplDown(int errCode, UpdateTplDown[] down = null)
    {
        if (errCode == 0)
        {
            // One entry per reply row, kept in the same order. For example, three rows give three
            // TplVersion objects.
            _serverTplVersion = new TplVersion[down.Length];

            for (int i = 0; i < down.Length; i++)
            {
                _serverTplVersion[i] = new TplVersion();
                _serverTplVersion[i].tpl = down[i].tplName;
                _serverTplVersion[i].version = down[i].tplVersion;
            }
            _CheckTplVersion();
            _LoadTpls();

            // Set after _LoadTpls returns, so tables requested from the server may still be
            // pending when callers first see true.
            _isVersionChecked = true;
        }
        else
        {
            // Nothing is retried here, and the table fields keep whatever they held before.
            Log.Error("获取配置文件版本号失败");
        }
    }
    /// <summary>
    /// Fills _shouldUpdateTpls by matching each server entry to the local entry with the same name.
    /// A table is listed when no local entry exists or when the two version strings are not equal.
    /// For example, server data_vip "5" against local "4" lists data_vip, while matching strings
    /// skip it. Only tables named in the server reply can be listed, so a table the server does not
    /// name is read locally. With no local list at all, every server table is listed.
    /// </summary>
    void _CheckTplVersion()
    {
        _ReadLocalTplVersion();
        // A fresh list on every check, so names from an earlier check never carry over.
        _shouldUpdateTpls = new List<string>();

        for (int i = 0; i < _serverTplVersion.Length; i++)
        {
            // Array.Find returns null when no local entry has this name. If names repeat in the
            // local list, the first match wins.
            TplVersion localTplVersion = _localTplVersion == null ? null : Array.Find(_localTplVersion, (TplVersion it) => { return it.tpl == _serverTplVersion[i].tpl; });

            if (localTplVersion == null || !_serverTplVersion[i].version.Equals(localTplVersion.version))
            {
                _shouldUpdateTpls.Add(_serverTplVersion[i].tpl);
            }
        }
    }

    /// <summary>
    /// Tries sources in order and stops at the first non-null result. The first is the stored
    /// TPLConfig file by name alone, skipped when Engine.Instance.isNewVersion is true. Next comes
    /// the stored file under GameConfig.DATA_PATH, then the bundled TextAsset TPLConfig parsed as
    /// JSON. When the first step is skipped, an array kept from an earlier call also stays, because
    /// the later steps only run while the field is null.
    /// </summary>
    void _ReadLocalTplVersion()
    {
        if (!Engine.Instance.isNewVersion)
        {
            _localTplVersion = EasySerializer.DeserializeObjectFromFile<TplVersion>( "TPLConfig");
        }

        if (_localTplVersion == null)
        {
            // Reached when the first read was skipped or returned null.
            _localTplVersion = EasySerializer.DeserializeObjectFromFile<TplVersion>(GameConfig.DATA_PATH, "TPLConfig");
            if(_localTplVersion == null)
            {
                // Last fallback. If the asset is absent too, the field stays null and every server
                // table is treated as outdated.
                TextAsset textAsset = Resourcer.Get<TextAsset>("TPLConfig");
                if(textAsset != null)
                {
                    // JsonFx reads the text as an array of objects with tpl and version fields.
                    _localTplVersion = JsonFx.Json.JsonReader.Deserialize<TplVersion[]>(textAsset.text);
                }
            }
        }
    }
    /// <summary>
    /// Stores the server version list under TPLConfig only when at least one table was outdated. It
    /// then clears Engine.Instance.isNewVersion so that the next _ReadLocalTplVersion tries the
    /// stored file first. It reads _shouldUpdateTpls, so it needs the version check or
    /// InitWhenSimulator to have run.
    /// </summary>
    public void SaveTplVersion()
    {
        // When nothing was outdated, the stored list already matches the server's, so no write
        // happens.
        if (_shouldUpdateTpls.Count > 0)
        {
            _SerializeObjectToFile(_serverTplVersion, "TPLConfig");
        }
        // Cleared whether or not a write happened.
        Engine.Instance.isNewVersion = false;
    }
    [Serializable]
    public class TplVersion
    {
        public string tpl;
        public string version;
    }

    /// <summary>
    /// Loads every table from local resources without contacting the server. With an empty update
    /// list, every branch in _LoadTpls takes its local path. It registers no listeners and does not
    /// create the box cache.
    /// </summary>
    public void InitWhenSimulator()
    {
        _shouldUpdateTpls = new List<string>();
        _LoadTpls();
    }
    /// <summary>
    /// For each table, a name found in _shouldUpdateTpls sends a request with no payload. The field
    /// keeps its current value, null on the first run, until the handler assigns the reply. Any
    /// other name is read with Resourcer.GetTPL, and if that returns null, from the tpls array of
    /// the bundled asset with the same name. A table is requested only when the server's version
    /// list uses exactly the name checked here, and each handler writes under that same name.
    /// </summary>
    void _LoadTpls()
    {
        if (_shouldUpdateTpls.Contains("data_elite_break"))
        {
            // The request goes through ProtocolManager.instance.SendMessage, and the reply comes
            // back to the listener Init registered for ELITE_TPL_UPDATE.
            ProtocolManager.instance.SendMessage((int)NetProtocol.CMD.ELITE_TPL_UPDATE, null);
        }
        else
        {
            // GetTPL is tried first, so a copy written earlier by a handler under this name can
            // take priority over the bundled asset.
            _eliteBreakTplItems = Resourcer.GetTPL<EliteBreakTplItem>("data_elite_break");
            if (_eliteBreakTplItems == null)
            {
                // Fallback used whenever GetTPL yields null. Every other local table below follows
                // the same two-step pattern.
                _eliteBreakTplItems = Resourcer.Get<EliteBreakTpl>("data_elite_break").tpls;
            }
        }

        if (_shouldUpdateTpls.Contains("data_enchanting"))
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.CMD.ENCHANTING_TPL_UPDATE, null); 
        }
        else
        {
            _enchantingTplItems = Resourcer.GetTPL<EnchantingTplItem>("data_enchanting");
            if (_enchantingTplItems == null)
            {
                _enchantingTplItems = Resourcer.Get<EnchantingTpl>("data_enchanting").tpls;
            }
        }

        if (_shouldUpdateTpls.Contains("client_data_skill"))
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.CMD.SKILL_TPL_UPDATE, null); 
        }
        else
        {
            _skillTplTplItems = Resourcer.GetTPL<SkillTplItem>("client_data_skill");
            if (_skillTplTplItems == null)
            {
                _skillTplTplItems = Resourcer.Get<SkillTpl>("client_data_skill").tpls;
            }
        }

        if (_shouldUpdateTpls.Contains("data_equips"))
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.CMD.EQUIP_TPL_UPDATE, null);
        }
        else
        {
            _equipTplItems = Resourcer.GetTPL<EquipTplItem>("data_equips");
            if (_equipTplItems == null)
            {
                _equipTplItems = Resourcer.Get<EquipTpl>("data_equips").tpls;
            }
        }

        if (_shouldUpdateTpls.Contains("data_hero_to_stone"))
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.CMD.HERO_TO_STONE_TPL_UPDATE, null);
        }
        else
        {
            _heroToStoneTplItems = Resourcer.GetTPL<HeroToStone>("data_hero_to_stone");
            if (_heroToStoneTplItems == null)
            {
                _heroToStoneTplItems = Resourcer.Get<HeroToStoneTpl>("data_hero_to_stone").tpls;
            }
        }

        // Horn entries live under the name data_notice and are requested with HORN_TPL_UPDATE.
        // Search by this string, not by the field name, when tracing this table.
        if (_shouldUpdateTpls.Contains("data_notice"))
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.CMD.HORN_TPL_UPDATE, null);
        }
        else
        {
            _horntplItems = Resourcer.GetTPL<HornList>("data_notice");
            if (_horntplItems == null)
            {
                _horntplItems = Resourcer.Get<HornTpl>("data_notice").tpls;
            }
        }

        if (_shouldUpdateTpls.Contains("data_goods"))
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.CMD.GOODS_TPL_UPDATE, null);
        }
        else
        {
            _goodstplItems = Resourcer.GetTPL<GoodsEntity>("data_goods");
            if (_goodstplItems == null)
            {
                _goodstplItems = Resourcer.Get<GoodsTpl>("data_goods").tpls;
            }
        }

        if (_shouldUpdateTpls.Contains("client_data_color"))
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.CMD.COLOR_TPL_UPDATE, null);
        }
        else
        {
            _colorTplItems = Resourcer.GetTPL<EquipColor>("client_data_color");
            if (_colorTplItems == null)
            {
                _colorTplItems = Resourcer.Get<ColorTpl>("client_data_color").tpls;
            }
        }

        // data_player_init feeds the guide hero table, and data_player further down feeds player
        // level data. Contains compares whole strings, so neither name matches the other.
        if (_shouldUpdateTpls.Contains("data_player_init"))
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.CMD.GUIDE_HEROID_TPL_UPDATE, null);
        }
        else
        {
            _guideHeroIdTplItems =  Resourcer.GetTPL<GuideHeroIdTPlItem>("data_player_init");
            if (_guideHeroIdTplItems == null)
            {
                _guideHeroIdTplItems = Resourcer.Get<GuideHeroIdTPl>("data_player_init").tpls;
            }
        }

        if(_shouldUpdateTpls.Contains("data_lottery"))
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.CMD.LOTTERYGOODS_TPL_UPDATE, null);
        }
        else
        {
            _lotteryGoodsTplItems =  Resourcer.GetTPL<LotteryGoodsTplItem>("data_lottery");
            if (_lotteryGoodsTplItems == null)
            {
                _lotteryGoodsTplItems = Resourcer.Get<LotteryGoodsTpl>("data_lottery").tpls;
            }
        }

        if (_shouldUpdateTpls.Contains("data_vip"))
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.CMD.VIP_TPL_UPDATE, null);
        }
        else
        {
            _vipTplItems =  Resourcer.GetTPL<VipTplItem>("data_vip");
            if (_vipTplItems == null)
            {
                _vipTplItems = Resourcer.Get<VipTpl>("data_vip").tpls;
            }
        }

        if (_shouldUpdateTpls.Contains("data_player"))
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.CMD.PLAYERLEVELUP_TPL_UPDATE, null);
        }
        else
        {
            _playerLevelUpTplItems =  Resourcer.GetTPL<PlayerLevelUpTplItem>("data_player");
            if (_playerLevelUpTplItems == null)
            {
                _playerLevelUpTplItems = Resourcer.Get<PlayerLevelUpTpl>("data_player").tpls;
            }
        }

        if (_shouldUpdateTpls.Contains("client_data_openlimit"))
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.CMD.OPEN_LIMIT_TPL_UPDATE, null);
        }
        else
        {
            _openLimitTplItems =  Resourcer.GetTPL<OpenLimitTplItem>("client_data_openlimit");
            if (_openLimitTplItems == null)
            {
                _openLimitTplItems = Resourcer.Get<OpenLimitTpl>("client_data_openlimit").tpls;
            }
        }
        
        if (_shouldUpdateTpls.Contains("data_rank_pvp_reward"))
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.CMD.PVP_REWARD_TPL_UPDATE, null);
        }
        else
        {
            _pvpRewardTplItems =  Resourcer.GetTPL<RewardItem>("data_rank_pvp_reward");
            if (_pvpRewardTplItems == null)
            {
                // This asset exposes its rows as rewardItemList instead of tpls.
                _pvpRewardTplItems = Resourcer.Get<PvPRewardTpl>("data_rank_pvp_reward").rewardItemList;
            }
        }

        if (_shouldUpdateTpls.Contains("client_data_shop_hint"))
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.CMD.SHOP_BOSS_SPEAK_TPL_UPDATE, null);
        }
        else
        {
            _shopBossSpeakTplItems =  Resourcer.GetTPL<ShopBossSpeakTplItem>("client_data_shop_hint");
            if (_shopBossSpeakTplItems == null)
            {
                _shopBossSpeakTplItems = Resourcer.Get<ShopBossSpeakTpl>("client_data_shop_hint").tpls;
            }
        }

        if (_shouldUpdateTpls.Contains("data_diamond_exchange_coin"))
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.CMD.COIN_EXCHANGE_TPL_UPDATE, null);
        }
        else
        {
            _coinExchangeItems =  Resourcer.GetTPL<CoinExchangeItem>("data_diamond_exchange_coin");
            if (_coinExchangeItems == null)
            {
                _coinExchangeItems = Resourcer.Get<CoinExchange>("data_diamond_exchange_coin").tpls;
            }
        }

        if (_shouldUpdateTpls.Contains("data_diamond_exchange_ps"))
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.CMD.PS_EXCHANGE_TPL_UPDATE, null);
        }
        else
        {
            _phyStrengthExchangeItems =  Resourcer.GetTPL<PhyStrengthExchangeItem>("data_diamond_exchange_ps");
            if (_phyStrengthExchangeItems == null)
            {
                _phyStrengthExchangeItems = Resourcer.Get<PhyStrengthExchange>("data_diamond_exchange_ps").tpls;
            }
        }

        if (_shouldUpdateTpls.Contains("data_shop"))
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.CMD.SHOPCOMMODITY_TPL_UPDATE, null);
        }
        else
        {
            _shopCommodityTplItems =  Resourcer.GetTPL<ShopCommodity>("data_shop");
            if (_shopCommodityTplItems == null)
            {
                _shopCommodityTplItems = Resourcer.Get<ShopCommodityTpl>("data_shop").tpls;
            }
        }

        // The task list table is stored under the name data_achievements.
        if (_shouldUpdateTpls.Contains("data_achievements"))
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.CMD.TASKLIST_TPL_UPDATE, null);
        }
        else
        {
            _taskTplItems =  Resourcer.GetTPL<Tasklist>("data_achievements");
            if (_taskTplItems == null)
            {
                _taskTplItems = Resourcer.Get<TaskTpl>("data_achievements").tpls;
            }
        }

        if (_shouldUpdateTpls.Contains("client_data_vip_hint"))
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.CMD.VIPINTRODUCTION_TPL_UPDATE, null);
        }
        else
        {
            _vipIntroductionTplItems = Resourcer.GetTPL<VIPIntroduction>("client_data_vip_hint");
            if (_vipIntroductionTplItems == null)
            {
                _vipIntroductionTplItems = Resourcer.Get<VIPIntroductionTpl>("client_data_vip_hint").tpls;
            }
        }

        // Activity reward rows come from client_data_activecopy_hint.
        if (_shouldUpdateTpls.Contains("client_data_activecopy_hint"))
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.CMD.ACTIVITYREWARD_TPL_UPDATE, null);
        }
        else
        {
            _activityRewardTplItems = Resourcer.GetTPL<ActivityRewardItem>("client_data_activecopy_hint");
            if (_activityRewardTplItems == null)
            {
                _activityRewardTplItems = Resourcer.Get<ActivityReward>("client_data_activecopy_hint").tpls;
            }
        }
        
        if (_shouldUpdateTpls.Contains("data_activity"))
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.CMD.NEW_ACTIVITY_TPL_UPDATE, null);
        }
        else
        {
            _newActivityTplItems = Resourcer.GetTPL<Activity>("data_activity");
            if (_newActivityTplItems == null)
            {
                _newActivityTplItems = Resourcer.Get<ActivityTpl>("data_activity").tpls;
            }
        }

        if (_shouldUpdateTpls.Contains("data_flash_card"))
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.CMD.FLASHCARD_TPL_UPDATE, null);
        }
        else
        {
            _flashCardTplItems = Resourcer.GetTPL<FlashCardTplItem>("data_flash_card");
            if (_flashCardTplItems == null)
            {
                _flashCardTplItems = Resourcer.Get<FlashCardTpl>("data_flash_card").tpls;
            }
        }

        if (_shouldUpdateTpls.Contains("data_seven_active"))
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.CMD.SEVENDAYS_TPL_UPDATE, null);
        }
        else
        {
            _sevenDaysTplItems = Resourcer.GetTPL<SevenDaysTplItem>("data_seven_active");
            if (_sevenDaysTplItems == null)
            {
                _sevenDaysTplItems = Resourcer.Get<SevenDaysTpl>("data_seven_active").tpls;
            }
        }

        if (_shouldUpdateTpls.Contains("data_qte"))
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.CMD.QTE_TPL_UPDATE, null);
        }
        else
        {
            _qteTplItems = Resourcer.GetTPL<QteTplItem>("data_qte");
            if (_qteTplItems == null)
            {
                _qteTplItems = Resourcer.Get<QteTpl>("data_qte").tpls;
            }
        }

        // Box table. Its rows are what GetBoxLotteryItems parses.
        if (_shouldUpdateTpls.Contains("data_box"))
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.CMD.BOX_TPL_UPDATE, null);
        }
        else
        {
            _boxLotteryTplItem = Resourcer.GetTPL<BoxLotteryTplItem>("data_box");
            if (_boxLotteryTplItem == null)
            {
                _boxLotteryTplItem = Resourcer.Get<BoxLotteryTpl>("data_box").tpls;
            }
        }
        // Hero background data has no version entry and no server command here, so every load
        // reads it from the HeroBgTpl resource.
        _heroBgTplitmes = Resourcer.Get<HeroBgTpl>("HeroBgTpl").tpls;
    }

    /// <summary>
    /// Replaces the box table and writes it under data_box. A non-zero code is ignored without a
    /// log. Boxes already parsed into _boxLotteryItems keep their cached lists.
    /// </summary>
    void _OnBoxLotteryTplUpdate(int errCode, BoxLotteryTplItem[] down = null)
    {
        if (errCode == 0)
        {
            _boxLotteryTplItem = down;
            _SerializeObjectToFile(_boxLotteryTplItem, "data_box");
        }
    }

    /// <summary>
    /// Returns the goods list for a box id, parsing the box's content string on the first call and
    /// caching it, so later calls return the same List instance. An unknown id logs an error once
    /// and caches an empty list, so later calls return empty without logging. Needs Init to have
    /// created the cache and the box table to be loaded, since Array.Find throws on a null array.
    /// </summary>
    public List<ItemGoods> GetBoxLotteryItems(int id)
    {
        if (!_boxLotteryItems.ContainsKey(id))
        {
            // The list is added to the cache before parsing, so an id with no matching row still
            // ends up with an empty cached entry.
            _boxLotteryItems.Add(id, new List<ItemGoods>());
            BoxLotteryTplItem item = Array.Find(_boxLotteryTplItem, (BoxLotteryTplItem item1) => { return item1.id == id; });
            if (item != null)
            {
                // Content is expected to nest each entry in three levels of braces, for example
                // "{{{101,2}},{{102,5}}}". Dropping the outer pair gives "{{101,2}},{{102,5}}".
                // Splitting on "},{" then yields "{{101,2}" and "{102,5}}".
                string[] strArrML = item.content.Substring(1, item.content.Length - 2).Split(new string[] { "},{" }, StringSplitOptions.RemoveEmptyEntries);
                for (int j = 0; j < strArrML.Length; j++)
                {
                    // Dropping the first and last character of each piece gives "{101,2" and
                    // "102,5}". The split on "}," keeps only the text before any following group.
                    string tmpContent = strArrML[j].Substring(1, strArrML[j].Length - 2).Split(new string[] { "}," }, StringSplitOptions.RemoveEmptyEntries)[0];
                    // Trimming braces leaves "101,2". Wrapping it in square brackets gives the
                    // JSON array "[101,2]".
                    tmpContent = tmpContent.Trim(new char[] { '{', '}' });
                    tmpContent = tmpContent.Insert(0, "[");
                    tmpContent += "]";
                    int[] intML = JsonReader.Deserialize<int[]>(tmpContent);
                    // The first number is the goods id, also resolved to its entity through
                    // ItemManager. The second is the count, cast to ushort, so in an unchecked
                    // context values above 65535 wrap around. For "[101,2]" this adds goods 101
                    // with num 2.
                    _boxLotteryItems[id].Add(new ItemGoods { goodsId = intML[0], goodsEntity = ItemManager.instance.GetGoodsEntity(intML[0]), num = (ushort)intML[1] });
                }
            }
            else
            {
                // Logged only on the first request for this id, because the empty list is cached
                // above.
                Debug.LogError("找不到id" + id + "的宝箱配置");
            }
        }
        return _boxLotteryItems[id];
    }

    /// <summary>
    /// Most handlers below share one shape. On code 0 the reply replaces the field and is written
    /// under the same name that _LoadTpls checks. Any other code logs the table name with the code
    /// and leaves the old data in place. The write goes through the property, which returns the
    /// field just assigned.
    /// </summary>
    void _OnNewActivityTplUpdate(int errCode, Activity[] down = null)
    {
        if (errCode == 0)
        {
            _newActivityTplItems = down;
            _SerializeObjectToFile(newActivityTplItems, "data_activity");
        }
        else
        {
            Log.Error("配置更新失败data_activity:" + errCode);
        }
    }

    void _OnFlashCardTplItemsUpdate(int errCode, FlashCardTplItem[] down = null)
    {
        if (errCode == 0)
        {
            _flashCardTplItems = down;
            _SerializeObjectToFile(flashCardTplItems, "data_flash_card");
        }
        else
        {
            Log.Error("配置更新失败data_flash_card:" + errCode);
        }
    }
    void _OnSevenDaysTPLUpdate(int errCode, SevenDaysTplItem[] down = null)
    {
        if (errCode == 0)
        {
            _sevenDaysTplItems = down;
            _SerializeObjectToFile(sevenDaysTplItems, "data_seven_active");
        }
        else
        {
            Log.Error("配置更新失败data_seven_active:" + errCode);
        }
    }
    void _OnQteTPLUpdate(int errCode, QteTplItem[] down = null)
    {
        if (errCode == 0)
        {
            _qteTplItems = down;
            _SerializeObjectToFile(qteTplItems, "data_qte");
        }
        else
        {
            Log.Error("配置更新失败data_qte:" + errCode);
        }
    }
    void _OnActivityRewardTplUpdate(int errCode, ActivityRewardItem[] down = null)
    {
        if(errCode == 0){
            _activityRewardTplItems = down;
            _SerializeObjectToFile(activityRewardTplItems, "client_data_activecopy_hint");
        }
        else{
            Log.Error("配置更新失败client_data_activecopy_hint:" + errCode);
        }
    }
    void _OnVipIntroductionTplUpdate(int errCode, VIPIntroduction[] down = null)
    {
        if(errCode == 0){
            _vipIntroductionTplItems = down;
            _SerializeObjectToFile(vipIntroductionTplItems, "client_data_vip_hint");
        }
        else{
            Log.Error("配置更新失败client_data_vip_hint:" + errCode);
        }
    }
    void _OnTaskTplUpdate(int errCode, Tasklist[] down = null)
    {
        if(errCode == 0){
            _taskTplItems = down;
            _SerializeObjectToFile(taskTplItems, "data_achievements");
        }
        else{
            Log.Error("配置更新失败data_achievements:" + errCode);
        }
    }
    /// <summary>
    /// Converts ShopCommodityTplDown rows into ShopCommodity objects, copying the fields and each
    /// row's extra rewards. The new array is assigned before the loop, so a row that throws leaves
    /// it and later entries null. The catch logs that row's index, and the array is still written
    /// afterwards. An empty reply keeps the previous array and writes it again.
    /// </summary>
    void _OnShopCommodityUpdate(int errCode, ShopCommodityTplDown[] down = null)
    {
        if(errCode == 0){
            if(down.Length>0){
                int i = 0;
                try
                {
                    // The property used in the loop returns this same field, so writes through
                    // shopCommodityTplItems fill this array.
                    _shopCommodityTplItems = new ShopCommodity[down.Length];

                    for(i = 0;i<down.Length;i++){
                        shopCommodityTplItems[i] = new ShopCommodity();
                        shopCommodityTplItems[i].commodity_id = down[i].commodity_id;    
                        shopCommodityTplItems[i].type_id = down[i].type_id; 
                        shopCommodityTplItems[i].commodity_name = down[i].commodity_name;
                        shopCommodityTplItems[i].shoptype = down[i].shoptype;   
                        shopCommodityTplItems[i].commidity_flag = down[i].commidity_flag;
                        shopCommodityTplItems[i].currency_type = down[i].currency_type;    
                        shopCommodityTplItems[i].price = down[i].price;   
                        shopCommodityTplItems[i].discount = down[i].discount;
                        // Each row gets its own ExtraRewards array, sized from the reply and
                        // filled with new objects.
                        shopCommodityTplItems[i].extra_rewards = new ShopCommodity.ExtraRewards[down[i].extra_rewards.Length];
                        for(int j = 0;j<shopCommodityTplItems[i].extra_rewards.Length;j++){
                            shopCommodityTplItems[i].extra_rewards[j] = new ShopCommodity.ExtraRewards();
                            shopCommodityTplItems[i].extra_rewards[j].index = down[i].extra_rewards[j].index;
                            shopCommodityTplItems[i].extra_rewards[j].rewardsNum = down[i].extra_rewards[j].rewardsNum;
                        }
                    }
                }
                catch(Exception ex)
                {
                    // i is declared outside the try so that the log can report which row failed.
                    Log.Error("配置重组失败data_shop:i"+i + ", " + ex.Message);
                }
            }
            // Runs for empty, complete and partly filled arrays alike.
            _SerializeObjectToFile(shopCommodityTplItems, "data_shop");
        }
        else{
            Log.Error("配置更新失败data_shop:" + errCode);
        }
    }
    void _OnPsExchangeTplUpdate(int errCode, PhyStrengthExchangeItem[] down = null)
    {
        if (errCode == 0)
        {
            _phyStrengthExchangeItems = down;
            _SerializeObjectToFile(phyStrengthExchangeItems, "data_diamond_exchange_ps");
        }
        else
        {
            Log.Error("配置更新失败data_diamond_exchange_ps:" + errCode);
        }
    }
    void _OnCoinExchangeTplUpdate(int errCode, CoinExchangeItem[] down = null)
    {
        if (errCode == 0)
        {
            _coinExchangeItems = down;
            _SerializeObjectToFile(coinExchangeItems, "data_diamond_exchange_coin");
        }
        else
        {
            Log.Error("配置更新失败data_diamond_exchange_coin:" + errCode);
        }
    }
    void _OnShopBossSpeakTplUpdate(int errCode, ShopBossSpeakTplItem[] down = null)
    {
        if (errCode == 0)
        {
            _shopBossSpeakTplItems = down;
            _SerializeObjectToFile(shopBossSpeakTplItems, "client_data_shop_hint");
        }
        else
        {
            Log.Error("配置更新失败client_data_shop_hint:" + errCode);
        }
    }
    void _OnPVPRewardTplUpdate(int errCode, RewardItem[] down = null)
    {
        if (errCode == 0)
        {
            _pvpRewardTplItems = down;
            _SerializeObjectToFile(pvpRewardTplItems, "data_rank_pvp_reward");
        }
        else
        {
            Log.Error("配置更新失败data_rank_pvp_reward:" + errCode);
        }
    }
    void _OnOpenLimitTplUpdate(int errCode, OpenLimitTplItem[] down = null)
    {
        if (errCode == 0)
        {
            _openLimitTplItems = down;
            _SerializeObjectToFile(openLimitTplItems, "client_data_openlimit");
        }
        else
        {
            Log.Error("配置更新失败client_data_openlimit:" + errCode);
        }
    }
    void _OnPlayerLevelTplUpdate(int errCode, PlayerLevelUpTplItem[] down = null)
    {
        if (errCode == 0)
        {
            _playerLevelUpTplItems = down;
            _SerializeObjectToFile(playerLevelUpTplItems, "data_player");
        }
        else
        {
            Log.Error("配置更新失败data_player:" + errCode);
        }
    }
    void _OnVipTplUpdate(int errCode, VipTplItem[] down = null)
    {
        if (errCode == 0)
        {
            _vipTplItems = down;
            _SerializeObjectToFile(vipTplItems, "data_vip");
        }
        else
        {
            Log.Error("配置更新失败data_vip:" + errCode);
        }
    }
    /// <summary>
    /// Only a non-empty reply is stored: each row is logged, then the array is assigned and written
    /// under data_lottery. An empty reply keeps the current table, writes nothing and logs nothing.
    /// A non-zero code is logged as an error.
    /// </summary>
    void _OnLotteryGoodsTplUpdate(int errCode, LotteryGoodsTplItem[] down = null)
    {
        if(errCode == 0){
            if(down.Length>0){
                Debug.Log(" =============================== down num : "+down.Length);
                _lotteryGoodsTplItems = down ;
                for(int i=0 ; i < down.Length; i++){
                    Debug.Log(" down : Lottery_Id : "+ down[i].id+" Lottery_Super : "+ down[i].superType+" Lottery_Name : "+ down[i].name +" Lottery_Intor : " + down[i].desc+" Lottery_CostType : "+ down[i].costType+
                        " Lottery_CostNum : "+ down[i].costNum+" Lottery_GoodsNum : "+ down[i].goodsNum +" Lottery_Cooldown : " + down[i].cooldown+ " Lottery_Icon : "+down[i].icon);
                }
                _SerializeObjectToFile(lotteryGoodsTplItems, "data_lottery");
            }
        }
        else{
            Log.Error("配置更新失败data_lottery:" + errCode);
        }
    }
    void _OnGuideHeroTplUpdate(int errCode, GuideHeroIdTPlItem[] down = null)
    {
        if(errCode == 0){
            _guideHeroIdTplItems = down;
            _SerializeObjectToFile(guideHeroIdTplItems, "data_player_init");
        }
        else{
            Log.Error("配置更新失败data_player_init:" + errCode);
        }
    }
    /// <summary>
    /// Copies colorType and color into new EquipColor objects instead of keeping the reply's array.
    /// An empty reply keeps the old table but still writes it.
    /// </summary>
    void _OnColorTplUpdate(int errCode, EquipColor[] down = null)
    {
        if(errCode == 0){
            if(down.Length>0){
                _colorTplItems = new EquipColor[down.Length];

                for(int i = 0;i<down.Length;i++){
                    colorTplItems[i] = new EquipColor();
                    colorTplItems[i].colorType = down[i].colorType;
                    colorTplItems[i].color = down[i].color;
                }
            }
            _SerializeObjectToFile(colorTplItems, "client_data_color");
        }
        else{
            Log.Error("配置更新失败client_data_color:" + errCode);
        }
    }
    void _OnGoodsTplUpdate(int errCode, GoodsEntity[] down = null)
    {
        if(errCode == 0){
            _goodstplItems = down;
            _SerializeObjectToFile(goodstplItems, "data_goods");
        }
        else{
            Log.Error("配置更新失败data_goods:" + errCode);
        }
    }
    void _OnHornUpdate(int errCode, HornList[] down = null)
    {
        if(errCode == 0){
            _horntplItems = down;
            _SerializeObjectToFile(horntplItems, "data_notice");
        }
        else{
            Log.Error("配置更新失败data_notice:" + errCode);
        }
    }
    void _OnHeroToStoneTplUpdate(int errCode, HeroToStone[] down = null)
    {
        if(errCode == 0){
            _heroToStoneTplItems = down;
            _SerializeObjectToFile(heroToStoneTplItems, "data_hero_to_stone");
        }
        else{
            Log.Error("配置更新失败data_hero_to_stone:" + errCode);
        }
    }
    /// <summary>
    /// Builds new EquipTplItem objects field by field from EquipTplDown rows, including gradeColor
    /// and the level-up costs. An empty reply keeps the old array and writes it again under
    /// data_equips.
    /// </summary>
    void _OnEquipTplUpdate(int errCode, EquipTplDown[] down = null)
    {
        if(errCode == 0){
            if(down.Length>0){
                _equipTplItems = new EquipTplItem[down.Length];

                for(int i = 0;i<down.Length;i++){
                    equipTplItems[i] = new EquipTplItem();
                    equipTplItems[i].id = down[i].id;    
                    equipTplItems[i].name = down[i].name; 
                    equipTplItems[i].desc = down[i].desc;
                    equipTplItems[i].icon = down[i].icon;   
                    equipTplItems[i].strength = down[i].strength;
                    equipTplItems[i].intelligence = down[i].intelligence;    
                    equipTplItems[i].agility = down[i].agility;   
                    equipTplItems[i].maxhealth = down[i].maxhealth;
                    equipTplItems[i].maxenergy = down[i].maxenergy;   
                    equipTplItems[i].attack = down[i].attack;
                    equipTplItems[i].magic = down[i].magic;    
                    equipTplItems[i].defense = down[i].defense;   
                    equipTplItems[i].antimagic = down[i].antimagic;
                    equipTplItems[i].phycrit = down[i].phycrit;   
                    equipTplItems[i].magiccrit = down[i].magiccrit;
                    equipTplItems[i].hpspeed = down[i].hpspeed;    
                    equipTplItems[i].mpspeed = down[i].mpspeed;   
                    equipTplItems[i].phypen = down[i].phypen;
                    equipTplItems[i].magicpen = down[i].magicpen;   
                    equipTplItems[i].vampire = down[i].vampire;
                    equipTplItems[i].cure = down[i].cure;    
                    equipTplItems[i].dodge = down[i].dodge;   
                    equipTplItems[i].energycostdec = down[i].energycostdec;
                    equipTplItems[i].attackdistance = down[i].attackdistance;   
                    equipTplItems[i].attackspeed = down[i].attackspeed;
                    equipTplItems[i].movespeed = down[i].movespeed;    
                    equipTplItems[i].forgingcost = down[i].forgingcost;   
                    equipTplItems[i].forginglevel = down[i].forginglevel;
                    equipTplItems[i].lvup_need_coin = down[i].lvup_need_coin;   
                    equipTplItems[i].lvup_need_items = down[i].lvup_need_items;
                    equipTplItems[i].gradeColor = down[i].gradeColor;

                }
            }
            _SerializeObjectToFile(equipTplItems, "data_equips");
        }
        else{
            Log.Error("配置更新失败data_equips:" + errCode);
        }
    }
    /// <summary>
    /// Same copy pattern for skills: SkillTplDown rows become SkillTplItem objects, written under
    /// client_data_skill. An empty reply keeps and rewrites the old array.
    /// </summary>
    void _OnSkillTplUpdate(int errCode, SkillTplDown[] down = null)
    {
        if(errCode == 0){
            if(down.Length>0){
                _skillTplTplItems = new SkillTplItem[down.Length];

                for(int i = 0;i<down.Length;i++){
                    skillTplTplItems[i] = new SkillTplItem();
                    skillTplTplItems[i].id = down[i].id;    
                    skillTplTplItems[i].hero_id = down[i].hero_id; 
                    skillTplTplItems[i].positon = down[i].positon;
                    skillTplTplItems[i].base_lvup_coin = down[i].base_lvup_coin;    
                    skillTplTplItems[i].coin_bylv = down[i].coin_bylv; 
                    skillTplTplItems[i].base_display = down[i].base_display;    
                    skillTplTplItems[i].display_bylv = down[i].display_bylv; 
                    skillTplTplItems[i].name = down[i].name;    
                    skillTplTplItems[i].desc = down[i].desc;  
                    skillTplTplItems[i].detail_desc = down[i].detail_desc; 
                    skillTplTplItems[i].icon = down[i].icon;
                    skillTplTplItems[i].hurt = down[i].hurt;
                    skillTplTplItems[i].skill_property_add = down[i].skill_property_add;
                }
            }
            _SerializeObjectToFile(skillTplTplItems, "client_data_skill");
        }
        else{
            Log.Error("配置更新失败client_data_skill:" + errCode);
        }
    }
    /// <summary>
    /// Copies five fields from each EnchantingTplDown row into a new EnchantingTplItem. An empty
    /// reply keeps the old array and writes it again.
    /// </summary>
    void _OnEnchantingTplUpdate(int errCode, EnchantingTplDown[] down = null)
    {
        if(errCode == 0){
            if(down.Length>0){
                _enchantingTplItems = new EnchantingTplItem[down.Length];

                for(int i = 0;i<down.Length;i++){
                    enchantingTplItems[i] = new EnchantingTplItem();
                    enchantingTplItems[i].equip_grade = down[i].equip_grade;    
                    enchantingTplItems[i].enchanting_exp = down[i].enchanting_exp; 
                    enchantingTplItems[i].enchanting_cost = down[i].enchanting_cost;
                    enchantingTplItems[i].convert_rate = down[i].convert_rate;    
                    enchantingTplItems[i].diamond_cost = down[i].diamond_cost;  
                    // Called on each new item after its fields are copied and before the array is
                    // written.
                    enchantingTplItems[i].ClearEnchantingData();
                }
            }
            _SerializeObjectToFile(enchantingTplItems, "data_enchanting");
        }
        else{
            Log.Error("配置更新失败data_enchanting:" + errCode);
        }
    }
    /// <summary>
    /// Elite break rows arrive in the stored type and are kept exactly as received.
    /// </summary>
    void _OnEliteTplUpdate(int errCode, EliteBreakTplItem[] down = null)
    {
        if(errCode == 0){
            _eliteBreakTplItems = down;
            _SerializeObjectToFile(eliteBreakTplItems, "data_elite_break");
        }else{
            Log.Error("配置更新失败data_elite_break:" + errCode);
        }
    }
    /// <summary>
    /// Every table handler and SaveTplVersion write through here. The name passed is the same one
    /// _LoadTpls checks against the update list and passes to Resourcer.GetTPL.
    /// </summary>
    void _SerializeObjectToFile(object serializableObject, string name)
    {
        EasySerializer.SerializeObjectToFile(serializableObject, name);
    }
}
