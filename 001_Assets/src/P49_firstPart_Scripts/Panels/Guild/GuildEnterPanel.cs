/*
 * Guild browsing panel. On init it requests the full guild list, then draws the list from
 * GuildProxy once the panel has opened and InitGuildList has run. The list is filtered and sorted
 * so that applied guilds lead, and it is rebuilt when join, cancel or applied-id updates change
 * appliedGuildIds. Search filters the stored list by name or id. The create button opens a
 * GuildCreatPanel whose confirm click checks diamonds and name length before sending CREAT_GUILD.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using PureMVC.Patterns;
using System;
using Basic.Managers;

public class GuildEnterPanel : Panel
{
    private Layout_GuildEnterPanel _mLayout;
    private GuildCreatPanel _createPanel;
    /// <summary>
    /// Last list taken from the proxy; searches and the rebuilds after join or cancel all work from
    /// it.
    /// </summary>
    private List<Search_guildDown> _guildData = new List<Search_guildDown>();
    private bool _iSOpened = false;
    private bool _getServerDataDone = false;
    private bool _needSort = true;
    /// <summary>
    /// When true, the next rebuild scrolls the view back to its start and clears the flag. _Init
    /// and each non-empty search set it, while join, cancel and applied-id rebuilds keep the
    /// current scroll position.
    /// </summary>
    private bool _needResPosition = true;

    public GuildEnterPanel()
    {
    }

    private Layout_GuildEnterPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GuildEnterPanel>();
            }

            return _mLayout;
        }
    }

    public int CREATE_GUILD_COST
    {
        get
        {
            return _layout.CREATE_GUILD_COST;
        }
    }

    public UIButton closeBtn
    {
        get
        {
            return _layout.closeBtn;
        }
    }

    public UIButton createGuildBtn
    {
        get
        {
            return _layout.createGuildBtn;
        }
    }

    public UIInput inputSearch
    {
        get
        {
            return _layout.inputSearch;
        }
    }

    public AsynPhalanx content
    {
        get
        {
            return _layout.content;
        }
    }

    public UIButton searchBtn
    {
        get
        {
            return _layout.searchBtn;
        }
    }

    public UIScrollView dragPanel
    {
        get
        {
            return _layout.dragPanel;
        }
    }

    public UILabel tipsForFailedSearching
    {
        get
        {
            return _layout.tipsForFailedSearching;
        }
    }

    private GuildProxy _proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        }
    }

    /// <summary>
    /// Covers the case where the list data arrived before the panel finished opening; if the data
    /// has not arrived yet, InitGuildList draws the list later.
    /// </summary>
    protected override void _Opened()
    {
        base._Opened();
        _iSOpened = true;
        if (_iSOpened && _getServerDataDone)
        {
            InitGuildList();
        }
    }

    protected override void _Init()
    {
        tipsForFailedSearching.gameObject.SetActive(false);
        Pool.GetComponent<UIEventListener>(closeBtn).onClick += _OnCloseEnterPanel;
        Pool.GetComponent<UIEventListener>(createGuildBtn).onClick += _OnClickCreatGuild;
        Pool.GetComponent<UIEventListener>(searchBtn).onClick += OnSubmitGuild;

        Facade.Instance.SendNotification("GET_ALL_GUILD_LIST");
        _needResPosition = true;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(closeBtn).onClick -= _OnCloseEnterPanel;
        Pool.GetComponent<UIEventListener>(createGuildBtn).onClick -= _OnClickCreatGuild;
        Pool.GetComponent<UIEventListener>(searchBtn).onClick -= OnSubmitGuild;
    }

    private void _OnCloseEnterPanel(GameObject go)
    {
        _needSort = true;
        Pool.Recycle(this.gameObject);
        Facade.Instance.SendNotification("TASK_HIDE_TARGET_PANEL", GotoCmd.Type.Guild);
        ModuleManager.instance.RemoveAdditionalModule(typeof(GuildModule));
    }

    /// <summary>
    /// The data flag is set before the check, so this call draws only if _Opened has already run;
    /// otherwise it just records that data exists, for _Opened to use.
    /// </summary>
    public void InitGuildList()
    {
        _getServerDataDone = true;

        if (!_iSOpened || !_getServerDataDone)
        {
            return;
        }

        _guildData = _proxy.searchGuildData;
        _RefreshGuildList(_guildData);
    }

    /// <summary>
    /// Builds the visible rows from fullGuildData: filter, sort with the comparison below, build
    /// one GuildListitem per entry through content.Build, then reset the scroll if requested.
    /// </summary>
    private void _RefreshGuildList(List<Search_guildDown> fullGuildData, bool ifSort = false)
    {
        int totalGuildNum = fullGuildData.Count;

        // Order is applied guilds before unapplied ones, then higher power first, then fewer
        // members first, then lower guild_id. For example, an applied guild with power 100
        // precedes an unapplied one with power 500, and of two unapplied guilds with power 300 and
        // 10 and 20 members, the 10-member one sorts first.
        Comparison<Search_guildDown> searchFunc = (a, b) =>
        {
            //如果两个公会都申请了，则按战力排序
            if (_proxy.appliedGuildIds.Contains(a.guild_id) && _proxy.appliedGuildIds.Contains(b.guild_id) && a.power != b.power)
            {
                // Negating both powers turns CompareTo into a descending order, so power 500 comes
                // before 300.
                return (-a.power).CompareTo(-b.power);
            }
            //如果公会中只有某个公会申请了，则该公会排在前面
            if (_proxy.appliedGuildIds.Contains(a.guild_id) && !_proxy.appliedGuildIds.Contains(b.guild_id))
            {
                return -1;
            }
            //如果公会中只有某个公会申请了，则该公会排在前面
            if (_proxy.appliedGuildIds.Contains(b.guild_id) && !_proxy.appliedGuildIds.Contains(a.guild_id))
            {
                return 1;
            }
            //如果出去申请过的公会，则按战力排序
            if (a.power != b.power)
            {
                return (-a.power).CompareTo(-b.power);
            }
            //如果出去申请过的公会，战力相同，则按人数排序
            if (a.member_count != b.member_count)
            {
                return a.member_count.CompareTo(b.member_count);
            }

            //战力人数均相同的，则按ID进行排序
            return a.guild_id.CompareTo(b.guild_id);
        };

        List<Search_guildDown> temptList = null;
        //公会数量不少于50时，只显示人数未满员的公会
        if (totalGuildNum >= 50)
        {
            // With 60 guilds, only those with fewer than 25 members stay; with 49 guilds, every
            // guild is kept.
            temptList = fullGuildData.FindAll((a) => { return a.member_count < 25; });
        }
        else
        {
           // Below 50, no copy is made, so the Sort below reorders the passed list itself, for
           // example _guildData.
           temptList = fullGuildData;
        }

        temptList.Sort(searchFunc);
        
        content.Build<GuildListitem, Search_guildDown>(temptList.Count, 1, temptList.ToArray());

        if (_needResPosition)
        {
            _needResPosition = false;
            dragPanel.ResetPosition();
        }
    }

    /// <summary>
    /// Every clicked row goes back to its un-applied look; the applied id list is left unchanged.
    /// </summary>
    public void JoinFailed()
    {
        for (int i = 0; i < content.items.Count; i++)
        {
            if (content.items[i].GetComponent<GuildListitem>().IsClicked)
            {
                GuildListitem listItem = content.items[i].GetComponent<GuildListitem>();
                listItem.AfterCancelJoinComplete();
            }
        }
    }

    /// <summary>
    /// For each clicked row, its guild id is added to appliedGuildIds and the list is rebuilt from
    /// _guildData, so that guild moves up with the applied ones.
    /// </summary>
    public void JoinComplete()
    {
        for (int i = 0; i < content.items.Count; i++)
        {
            if (content.items[i].GetComponent<GuildListitem>().IsClicked)
            {
                GuildListitem listItem = content.items[i].GetComponent<GuildListitem>();
                listItem.AfterJoinComplete();

                _proxy.appliedGuildIds.Add(listItem.guildId);
                _RefreshGuildList(_guildData);
            }
        }
    }

    public void CancelJoinComplete()
    {
        for (int i = 0; i < content.items.Count; i++)
        {
            if (content.items[i].GetComponent<GuildListitem>().IsClicked)
            {
                GuildListitem listItem = content.items[i].GetComponent<GuildListitem>();
                listItem.AfterCancelJoinComplete();

                _proxy.appliedGuildIds.Remove(listItem.guildId);
                _RefreshGuildList(_guildData);
            }
        }
    }

    //在菜单中显示已申请过的公会
    public void ApplayingGuild(List<long> data)
    {
        // The proxy's list is replaced by data itself, so later sorts treat exactly these ids as
        // applied.
        _proxy.appliedGuildIds = data;
        _RefreshGuildList(_guildData, _needSort);
        _needSort = false;
    }

    //展开创建公会界面
    public void _OnClickCreatGuild(GameObject go)
    {
        Audio.PlayClickOk();
        // Players below level 13 only get a hint; otherwise a create panel is taken from the pool
        // and its confirm button is bound to _OnClickCreatGuildSure.
        if (PlayerManager.me.playerLevel >= 13)
        {
            GameObject creatPnl = Pool.GetUI("GUI_GuildCreatePanel");
            _createPanel = creatPnl.GetComponent<GuildCreatPanel>();

            Pool.GetComponent<UIEventListener>(_createPanel.createGuildBtn).onClick += _OnClickCreatGuildSure;
        }
        else
        {
            Hint.Show(OTManager.Get("level_too_low_for_creating_guild", 13.ToString()));
        }
    }

    //关闭创建公会界面
    public void CloseCreatGuild()
    {
        // Needs _createPanel to have been set by _OnClickCreatGuild; unbinding before recycling
        // stops the pooled create panel from calling back into this panel later.
        Pool.GetComponent<UIEventListener>(_createPanel.createGuildBtn).onClick -= _OnClickCreatGuildSure;
        Pool.Recycle(_createPanel.gameObject);
        _createPanel = null;
    }

    //查询公会列表
    public void OnSubmitGuild(GameObject go)
    {
        Audio.PlayClickOk();
        //没有输入查询条件，则直接展示列表
        if (inputSearch.value.Length == 0)
        {
            _RefreshGuildList(_guildData);

            if (_guildData.Count > 0)
            {
                tipsForFailedSearching.gameObject.SetActive(false);
            }
            else
            {
                tipsForFailedSearching.gameObject.SetActive(true);
            }

            return;
        }

        List<Search_guildDown> tmpList = new List<Search_guildDown>();
        //有查询条件通过查询条件过滤后展示列表，先尝试通过公会名称查询，没有符合条件的则通过公会id查询
        for (int i = 0; i < _guildData.Count; i++)
        {
            string guildName = _guildData[i].guild_name;
            long guildId = _guildData[i].guild_id;

            // Each guild matches either by name substring or by exact id text: the query 123
            // matches a guild named A123 and the guild whose id is 123, but not id 1234.
            if (guildName.Contains(inputSearch.value))
            {
                tmpList.Add(_guildData[i]);
            }
            else if (inputSearch.value == guildId.ToString())
            {
                tmpList.Add(_guildData[i]);
            }
        }

        _needResPosition = true;
        _RefreshGuildList(tmpList);

        if (tmpList.Count <= 0)
        {
            tipsForFailedSearching.gameObject.SetActive(true);
        }
        else
        {
            tipsForFailedSearching.gameObject.SetActive(false);
        }
    }

    //创建公会时点下“确定”显示面板
    private void _OnClickCreatGuildSure(GameObject go)
    {
        Audio.PlayClickOk();
        if (PlayerManager.me.playerDiamond < CREATE_GUILD_COST)
        {
            GameObject goalert = Pool.GetUI("GUI_Alert");
            goalert.GetComponent<Alert>().ShowDiamondNotEnough(OTManager.Get("diamond_not_enough"));

            return;
        }
        // Spaces are stripped before the length is measured, so "a b c d" counts as 4 characters
        // and passes, while a 7-character name fails with a notice.
        string newName = _createPanel.nameLabel.text.Replace(" ", string.Empty);

        Log.Debug("New Guild Name: " + newName);
        int len = newName.Length;
        // On any failed check the create panel stays open so the name can be edited; only a sent
        // request closes it.
        if (len < 4 || len > 6)
        {
            Pool.GetUI<Notify>("GUI_Notify").SetNotify(OTManager.Get("guild_name_limit"), null);
            return;
        }

        Facade.Instance.SendNotification("CREAT_GUILD", newName);
        CloseCreatGuild();
    }

}
