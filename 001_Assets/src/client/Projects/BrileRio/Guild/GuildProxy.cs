/*
 * Keeps the client's guild state and talks to the server for it. Each request method sends one
 * package. Each reply handler registered in OnRegister checks the error code, stores what the
 * reply carries, then sends a notification or asks for fresher data. Several replies trigger a
 * follow-up request; for example, accepting an applier reloads both the appliers and the members.
 * The attack runs in order: lock the enemy, open the formation once the lock succeeds, send the
 * rounds on confirm, then enter the fight or unlock on the reply.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// The guild's state from the 300xx replies: the guild list, applications, fight teams and fight pages.
// The battle and the videos are in GuildProxy.Fight.cs.
public partial class GuildProxy : Proxy
{
    /// <summary>
    /// Passed to the base constructor as the name this proxy is registered under.
    /// </summary>
    public new static string NAME = "GuildProxy";

    /// <summary>
    /// These are static, so they belong to the class rather than one proxy instance. _EnterFight
    /// copies the two names into the battle data, so they need to be set before the fight reply
    /// arrives.
    /// </summary>
    public static bool isWaitingForFightInfo;
    public static bool isWatchingVideo;
    public static string fightingEnemyName;
    public static string enemyGuildName;

    /// <summary>
    /// Replaced as a whole on each search reply, never merged.
    /// </summary>
    public List<Search_guildDown> searchGuildData = new List<Search_guildDown>();
    public List<long> appliedGuildIds = new List<long>();
    public Dictionary<GuildManager.GuildFightPromotingType, int> maxEnemyPower = new Dictionary<GuildManager.GuildFightPromotingType, int>();

    /// <summary>
    /// Both come from the team reply; guildTeam is kept sorted by teamID.
    /// </summary>
    public byte maxEditorTeamCount;
    public List<GuildTeam> guildTeam = new List<GuildTeam>();
    /// <summary>
    /// Holds at most one id between calls of AddSelectTeam, because a second distinct id sends the
    /// swap and clears the list.
    /// </summary>
    public List<byte> editorTeamList = new List<byte>();

    /// <summary>
    /// Set when an attack is requested. It is read by the lock reply, the fight reply and
    /// _SendFight, and stays set after the fight.
    /// </summary>
    private EnemyPlayerInfo _attackedEnemy;

    public GuildProxy()
        : base(NAME)
    {
    }

    /// <summary>
    /// Every listener here has a matching RemoveListener in OnRemove with the same type and
    /// delegate; adding one without the other leaves a handler bound after removal.
    /// </summary>
    public override void OnRegister()
    {
        ProtocolManager.AddListener<PtAction<Search_guildDown[]>>(PackageType.SEARCH_GUILD, _OnSearchGuild);
        ProtocolManager.AddListener<PtAction<Get_applied_guildsDown[]>>(PackageType.GET_APPLIED_GUILDS, _OnAppliedGuilds);
        ProtocolManager.AddListener<PtAction<Guild_createDown>>(PackageType.GUILD_CREATE, _OnCreateGuild);
        // Replies without a body use the untyped overload, whose handler takes only the error
        // code.
        ProtocolManager.AddListener(PackageType.GUILD_APPLY_JOIN, _OnJoinGuild);
        ProtocolManager.AddListener(PackageType.GUILD_CANCEL_JOIN, _OnCancelJoinGuild);
        ProtocolManager.AddListener(PackageType.QUIT_GUILD, _OnQuitGuild);
        ProtocolManager.AddListener<PtAction<GuildBeRemovedDown>>(PackageType.GUILD_BE_REMOVED, _OnBeRemoved);
        ProtocolManager.AddListener<PtAction<GuildUpdatePowreDown>>(PackageType.GUILD_UPDATE_POWER, _OnPowerUpdated);
        ProtocolManager.AddListener(PackageType.PUBLISH_GUILD_NOTICE, _OnNoticePublished);
        ProtocolManager.AddListener<PtAction<Get_applied_memberDowm>>(PackageType.GET_APPLIED_MEMBER, _OnAppliedMember);
        ProtocolManager.AddListener(PackageType.ADD_GUILD_MEMBER, _OnApplierAccepted);
        ProtocolManager.AddListener(PackageType.REFUSAL_GUILD_MEMBER, _OnApplierRefused);
        // Three member changes share one handler that reloads the member list.
        ProtocolManager.AddListener(PackageType.DELETE_GUILD_MEMBER, _OnMembersChanged);
        ProtocolManager.AddListener(PackageType.SET_GUILD_MANAGER, _OnMembersChanged);
        ProtocolManager.AddListener(PackageType.CANCEL_GUILD_MANAGER, _OnMembersChanged);
        ProtocolManager.AddListener<PtAction<Guild_player_infoDown>>(PackageType.GUILD_PLAYER_INFO, _OnPlayerInfo);
        ProtocolManager.AddListener<PtAction<Guild_fight_infoDown>>(PackageType.GUILD_FIGHT_INFO, _OnFightInfo);
        ProtocolManager.AddListener(PackageType.GUILD_FIGHT_OFFENSIVE, _OnOffensive);
        ProtocolManager.AddListener<PtAction<Guild_FightDown>>(PackageType.GUILD_FIGHT, _OnFight);
        ProtocolManager.AddListener<PtAction<Guild_fight_statistics[]>>(PackageType.GUILD_FIGHT_STATISTICS, _OnFightStatistics);
        ProtocolManager.AddListener<PtAction<GuildFightVideoDown>>(PackageType.GUILD_FIGHT_VIDEO, _OnFightVideo);
        ProtocolManager.AddListener<PtAction<GetGuildApplyModeDown>>(PackageType.GUILD_SET_GUILD_APPLY_MODE, _OnApplyModeSet);
        ProtocolManager.AddListener<PtAction<Guild_rankDown>>(PackageType.GUILD_RANK, _OnGuildRank);
        ProtocolManager.AddListener<PtAction<Guild_player_rankDown>>(PackageType.GUILD_PLAYER_RANK, _OnGuildPlayerRank);
        ProtocolManager.AddListener<PtAction<GetGuildTeamDown>>(PackageType.GUILD_GET_GUILD_TEAMS, _OnGuildTeam);
        // Both team edits share one handler that asks for the teams again.
        ProtocolManager.AddListener(PackageType.GUILD_EDITOR_GUILD_TEAMS, _OnGuildTeamChanged);
        ProtocolManager.AddListener(PackageType.GUILD_CHANGE_GUILD_TEAMS, _OnGuildTeamChanged);
    }

    /// <summary>
    /// Mirrors OnRegister line for line. RemoveListener finds each handler by the same method group
    /// of this instance.
    /// </summary>
    public override void OnRemove()
    {
        ProtocolManager.RemoveListener<PtAction<Search_guildDown[]>>(PackageType.SEARCH_GUILD, _OnSearchGuild);
        ProtocolManager.RemoveListener<PtAction<Get_applied_guildsDown[]>>(PackageType.GET_APPLIED_GUILDS, _OnAppliedGuilds);
        ProtocolManager.RemoveListener<PtAction<Guild_createDown>>(PackageType.GUILD_CREATE, _OnCreateGuild);
        ProtocolManager.RemoveListener(PackageType.GUILD_APPLY_JOIN, _OnJoinGuild);
        ProtocolManager.RemoveListener(PackageType.GUILD_CANCEL_JOIN, _OnCancelJoinGuild);
        ProtocolManager.RemoveListener(PackageType.QUIT_GUILD, _OnQuitGuild);
        ProtocolManager.RemoveListener<PtAction<GuildBeRemovedDown>>(PackageType.GUILD_BE_REMOVED, _OnBeRemoved);
        ProtocolManager.RemoveListener<PtAction<GuildUpdatePowreDown>>(PackageType.GUILD_UPDATE_POWER, _OnPowerUpdated);
        ProtocolManager.RemoveListener(PackageType.PUBLISH_GUILD_NOTICE, _OnNoticePublished);
        ProtocolManager.RemoveListener<PtAction<Get_applied_memberDowm>>(PackageType.GET_APPLIED_MEMBER, _OnAppliedMember);
        ProtocolManager.RemoveListener(PackageType.ADD_GUILD_MEMBER, _OnApplierAccepted);
        ProtocolManager.RemoveListener(PackageType.REFUSAL_GUILD_MEMBER, _OnApplierRefused);
        ProtocolManager.RemoveListener(PackageType.DELETE_GUILD_MEMBER, _OnMembersChanged);
        ProtocolManager.RemoveListener(PackageType.SET_GUILD_MANAGER, _OnMembersChanged);
        ProtocolManager.RemoveListener(PackageType.CANCEL_GUILD_MANAGER, _OnMembersChanged);
        ProtocolManager.RemoveListener<PtAction<Guild_player_infoDown>>(PackageType.GUILD_PLAYER_INFO, _OnPlayerInfo);
        ProtocolManager.RemoveListener<PtAction<Guild_fight_infoDown>>(PackageType.GUILD_FIGHT_INFO, _OnFightInfo);
        ProtocolManager.RemoveListener(PackageType.GUILD_FIGHT_OFFENSIVE, _OnOffensive);
        ProtocolManager.RemoveListener<PtAction<Guild_FightDown>>(PackageType.GUILD_FIGHT, _OnFight);
        ProtocolManager.RemoveListener<PtAction<Guild_fight_statistics[]>>(PackageType.GUILD_FIGHT_STATISTICS, _OnFightStatistics);
        ProtocolManager.RemoveListener<PtAction<GuildFightVideoDown>>(PackageType.GUILD_FIGHT_VIDEO, _OnFightVideo);
        ProtocolManager.RemoveListener<PtAction<GetGuildApplyModeDown>>(PackageType.GUILD_SET_GUILD_APPLY_MODE, _OnApplyModeSet);
        ProtocolManager.RemoveListener<PtAction<Guild_rankDown>>(PackageType.GUILD_RANK, _OnGuildRank);
        ProtocolManager.RemoveListener<PtAction<Guild_player_rankDown>>(PackageType.GUILD_PLAYER_RANK, _OnGuildPlayerRank);
        ProtocolManager.RemoveListener<PtAction<GetGuildTeamDown>>(PackageType.GUILD_GET_GUILD_TEAMS, _OnGuildTeam);
        ProtocolManager.RemoveListener(PackageType.GUILD_EDITOR_GUILD_TEAMS, _OnGuildTeamChanged);
        ProtocolManager.RemoveListener(PackageType.GUILD_CHANGE_GUILD_TEAMS, _OnGuildTeamChanged);
    }

    #region Requests
    /// <summary>
    /// Sends two requests back to back. Their replies arrive through separate handlers, so the list
    /// notification does not wait for the applied ids.
    /// </summary>
    public void GetAllGuildList()
    {
        ProtocolManager.Send(PackageType.SEARCH_GUILD, null);
        ProtocolManager.Send(PackageType.GET_APPLIED_GUILDS, null);
    }

    public void GetGuildInfo(long guildId)
    {
        ProtocolManager.Send(PackageType.GET_GUILD, new Get_guildUp(guildId));
    }

    /// <summary>
    /// The create and join handlers call this after success.
    /// </summary>
    public void GuildOneselfInfo()
    {
        ProtocolManager.Send(PackageType.GUILD_ONESELF_INFO, null);
    }

    public void CreatGuild(string name)
    {
        ProtocolManager.Send(PackageType.GUILD_CREATE, new Guild_createUp { guild_name = name });
    }

    public void JoinGuild(long guildId)
    {
        ProtocolManager.Send(PackageType.GUILD_APPLY_JOIN, new Guild_apply_joinUp { guild_id = guildId });
    }

    public void CancelJoinGuild(long guildId)
    {
        ProtocolManager.Send(PackageType.GUILD_CANCEL_JOIN, new Guild_cancel_joinUp { guild_id = guildId });
    }

    public void GuildMembers(long guildId)
    {
        ProtocolManager.Send(PackageType.GET_GUILD_MEMBER, new Get_guild_memberUp { guild_id = guildId });
    }

    public void QuitGuild()
    {
        ProtocolManager.Send(PackageType.QUIT_GUILD, null);
    }

    public void PulibshNotice(string notice)
    {
        ProtocolManager.Send(PackageType.PUBLISH_GUILD_NOTICE, new Publish_guild_noticeUp { notice = notice });
    }

    public void GetAppliedMember()
    {
        ProtocolManager.Send(PackageType.GET_APPLIED_MEMBER, null);
    }

    public void AddGuildMember(long playerId)
    {
        ProtocolManager.Send(PackageType.ADD_GUILD_MEMBER, new Add_guild_memberUp { player_id = playerId });
    }

    public void RefusalGuildMember(long playerId)
    {
        // The request carries an array of ids; a single id is wrapped in one.
        ProtocolManager.Send(PackageType.REFUSAL_GUILD_MEMBER, new Refusal_guild_memberUp { player_id = new long[] { playerId } });
    }

    public void DeleteGuildMember(long playerId)
    {
        ProtocolManager.Send(PackageType.DELETE_GUILD_MEMBER, new Delete_guild_memberUp { player_id = playerId });
    }

    public void SetGuildManager(long playerId)
    {
        ProtocolManager.Send(PackageType.SET_GUILD_MANAGER, new Set_guild_managerUp { player_id = playerId });
    }

    public void CancelGuildManager(long playerId)
    {
        ProtocolManager.Send(PackageType.CANCEL_GUILD_MANAGER, new Cancel_guild_managerUp { player_id = playerId });
    }

    public void TransferOwer(long playerId)
    {
        ProtocolManager.Send(PackageType.TRANS_GUILD_OWNER, new Trans_guild_ownerUp { player_id = playerId });
    }

    public void GuildPlayerInfo(long playerId, byte type)
    {
        ProtocolManager.Send(PackageType.GUILD_PLAYER_INFO, new Guild_player_infoUp { player_id = playerId, type = type });
    }

    /// <summary>
    /// On success the reply's value is stored as the guild's agreeMode.
    /// </summary>
    public void SetGuildApplyMode(byte autoAgree)
    {
        ProtocolManager.Send(PackageType.GUILD_SET_GUILD_APPLY_MODE, new SetGuildApplyModeUp { autoAgree = autoAgree });
    }

    public void GuildFightInfo(byte page)
    {
        ProtocolManager.Send(PackageType.GUILD_FIGHT_INFO, new Guild_fight_infoUp { page = page });
    }

    public void GetGuildFightTime()
    {
        ProtocolManager.Send(PackageType.GUILD_FIGHT_TIME, null);
    }

    // Locks the enemy member (30031); the formation opens once the server agrees.
    public void GuildFightOffenive(long playerId, short icon, EnemyPlayerInfo enemy)
    {
        // Kept so the lock reply knows whose formation to open, the fight reply knows whom to
        // unlock on failure, and _SendFight knows whom to attack. A second call before the reply
        // replaces it.
        _attackedEnemy = enemy;
        ProtocolManager.Send(PackageType.GUILD_FIGHT_OFFENSIVE, new Guild_fight_offensiveUp { playerId = playerId });
    }

    /// <summary>
    /// Called when the attack formation is left or the fight reply fails; this class registers no
    /// listener for its reply.
    /// </summary>
    public void CancelLocking(long playerId)
    {
        ProtocolManager.Send(PackageType.GUILD_FIGHT_CANCEL_LOCKING, new Guild_fight_cancel_locking { playerId = playerId });
    }

    public void FightStatistics()
    {
        ProtocolManager.Send(PackageType.GUILD_FIGHT_STATISTICS, null);
    }

    public void GuildFightVideo(long videoTimeStamp)
    {
        ProtocolManager.Send(PackageType.GUILD_FIGHT_VIDEO, new GuildFightVideoUp { videoTimeStamp = videoTimeStamp });
    }

    public void GetGuildRank()
    {
        ProtocolManager.Send(PackageType.GUILD_RANK, null);
    }

    public void GetGuildPlayerRank()
    {
        ProtocolManager.Send(PackageType.GUILD_PLAYER_RANK, null);
    }

    public void GetGuildActivityRank()
    {
        ProtocolManager.Send(PackageType.GUILD_ACTIVITY_RANK, null);
    }

    // Sends the fight teams made in the formation (30101).
    public void SendGuildDefindTeam()
    {
        List<EditorGuildTeamUp> teams = new List<EditorGuildTeamUp>();
        // Reads FormationProxy's guildTeam, so this has to run while that proxy still holds the
        // edited teams.
        _ReadEditedTeams(teams);
        ProtocolManager.Send(PackageType.GUILD_EDITOR_GUILD_TEAMS, teams.ToArray());
    }

    // Two teams chosen in turn swap places (30102).
    public void AddSelectTeam(byte teamId)
    {
        // Choosing the same team twice adds it only once, so a swap needs two different ids. For
        // example, 3 then 3 keeps [3], while 3 then 5 sends a swap from 3 to 5 and clears the
        // list.
        if (!editorTeamList.Contains(teamId))
        {
            editorTeamList.Add(teamId);
        }
        if (editorTeamList.Count >= 2)
        {
            ProtocolManager.Send(PackageType.GUILD_CHANGE_GUILD_TEAMS, new ChangeGuildTeamUp { from = editorTeamList[0], to = editorTeamList[1] });
            editorTeamList.Clear();
        }
    }

    /// <summary>
    /// Drops a half-made choice, so the next pick starts a new pair.
    /// </summary>
    public void ClearSelectTeam()
    {
        editorTeamList.Clear();
    }
    #endregion

    #region Replies
    private void _OnSearchGuild(int errCode, Search_guildDown[] down)
    {
        if (errCode == 0)
        {
            // A null array becomes an empty list before the notification goes out.
            searchGuildData = new List<Search_guildDown>(down ?? new Search_guildDown[0]);
            SendNotification(GuildNotes.SHOW_ALL_GUILD_LIST);
        }
    }

    private void _OnAppliedGuilds(int errCode, Get_applied_guildsDown[] down)
    {
        if (errCode == 0)
        {
            // The ids go to listeners in the notification body rather than into a field; a null
            // array sends an empty list.
            List<long> ids = new List<long>();
            foreach (Get_applied_guildsDown item in down ?? new Get_applied_guildsDown[0])
            {
                ids.Add(item.guild_id);
            }
            SendNotification(GuildNotes.APPLIED_GUILDS_DATA, ids);
        }
    }

    // A new guild: ask who I am in it, the mediator then shows the guild.
    private void _OnCreateGuild(int errCode, Guild_createDown down)
    {
        if (errCode == 0)
        {
            GuildOneselfInfo();
        }
    }

    /// <summary>
    /// Success notifies first, then asks for my guild info, as after creating a guild; failure only
    /// notifies.
    /// </summary>
    private void _OnJoinGuild(int errCode)
    {
        if (errCode == 0)
        {
            SendNotification(GuildNotes.JOIN_GUILD_SUCCESS);
            GuildOneselfInfo();
        }
        else
        {
            SendNotification(GuildNotes.JOIN_GUILD_FAILED);
        }
    }

    private void _OnCancelJoinGuild(int errCode)
    {
        if (errCode == 0)
        {
            SendNotification(GuildNotes.CANEL_JOIN_GUILD_SUCCESS);
        }
    }

    private void _OnQuitGuild(int errCode)
    {
        if (errCode == 0)
        {
            SendNotification(GuildNotes.QUIT_GUILD_SUCCESS);
        }
    }

    /// <summary>
    /// Notifies whatever the error code, unlike the other handlers.
    /// </summary>
    private void _OnBeRemoved(int errCode, GuildBeRemovedDown down)
    {
        SendNotification(GuildNotes.BE_REMOVED_FROM_GUILD);
    }

    private void _OnPowerUpdated(int errCode, GuildUpdatePowreDown down)
    {
        if (errCode == 0)
        {
            SendNotification(GuildNotes.UPDATE_GUILD_POWER);
        }
    }

    private void _OnNoticePublished(int errCode)
    {
        // Reloads my guild by id so the new notice can show; nothing is requested until my own
        // guild info has arrived.
        if (errCode == 0 && GuildManager.instance.oneselfData != null)
        {
            GetGuildInfo(GuildManager.instance.oneselfData.guildId);
        }
    }

    // Appliers as { player_id, player_name, player_lv, player_power }.
    private void _OnAppliedMember(int errCode, Get_applied_memberDowm down)
    {
        if (errCode == 0)
        {
            // appliersNum follows the list just received. For example, three appliers set it to 3,
            // and a null array sets 0.
            GuildManager.instance.applyStep = down.applyStep;
            List<object[]> appliers = new List<object[]>();
            foreach (AppliedMemberInfo info in down.memberInfos ?? new AppliedMemberInfo[0])
            {
                appliers.Add(new object[] { info.player_id, info.player_name, info.player_lv, info.player_power });
            }
            GuildManager.instance.appliersNum = appliers.Count;
            SendNotification(GuildNotes.APPLIED_MEMBER_DATA, appliers);
        }
    }

    private void _OnApplierAccepted(int errCode)
    {
        if (errCode == 0)
        {
            // Accepting changes both lists, so the appliers are requested again and, through
            // _OnMembersChanged, the members too.
            GetAppliedMember();
            _OnMembersChanged(errCode);
        }
    }

    private void _OnApplierRefused(int errCode)
    {
        if (errCode == 0)
        {
            // A refusal changes only the appliers, so only they are reloaded.
            GetAppliedMember();
        }
    }

    private void _OnMembersChanged(int errCode)
    {
        // The member list is requested by my guild's id, so nothing is sent until oneselfData
        // exists.
        if (errCode == 0 && GuildManager.instance.oneselfData != null)
        {
            GuildMembers(GuildManager.instance.oneselfData.guildId);
        }
    }

    private void _OnPlayerInfo(int errCode, Guild_player_infoDown down)
    {
        if (errCode == 0)
        {
            SendNotification(GuildNotes.GEI_GUILD_PLAYER_INFO, down);
        }
    }

    private void _OnFightInfo(int errCode, Guild_fight_infoDown down)
    {
        if (errCode == 0)
        {
            SendNotification(GuildNotes.GUILD_FIGHT_INFO_DATA, down);
        }
    }

    private void _OnOffensive(int errCode)
    {
        // Opens the formation only when the lock succeeded and an enemy was kept; a failed lock
        // leaves nothing to undo.
        if (errCode == 0 && _attackedEnemy != null)
        {
            _OpenAttackFormation(_attackedEnemy);
        }
    }

    private void _OnFight(int errCode, Guild_FightDown down)
    {
        if (errCode == 0)
        {
            _EnterFight(down);
        }
        else if (_attackedEnemy != null)
        {
            // A failed fight releases the lock taken through GuildFightOffenive.
            CancelLocking(_attackedEnemy.playerId);
        }
    }

    private void _OnFightStatistics(int errCode, Guild_fight_statistics[] down)
    {
        if (errCode == 0)
        {
            SendNotification(GuildNotes.FIGHT_STATISTICS_DATA, down);
        }
    }

    private void _OnFightVideo(int errCode, GuildFightVideoDown down)
    {
        // A missing or empty video does nothing. isWatchingVideo is set before playback starts and
        // is not cleared here.
        if (errCode == 0 && down.video != null && down.video.Length > 0)
        {
            isWatchingVideo = true;
            _PlayVideo(down.video);
        }
    }

    private void _OnApplyModeSet(int errCode, GetGuildApplyModeDown down)
    {
        if (errCode == 0 && GuildManager.instance.GuildData != null)
        {
            GuildManager.instance.GuildData.agreeMode = down.autoAgree;
            EventManager.Dispatch(GuildManager.instance, GuildManager.GUILD_GET_APPLY_MODE_DOWN);
        }
    }

    private void _OnGuildRank(int errCode, Guild_rankDown down)
    {
        if (errCode == 0)
        {
            // The single rank reply is wrapped in a one-element array for the notification's
            // listeners.
            SendNotification(GuildNotes.GUILD_RANK_DATA, new Guild_rankDown[] { down });
        }
    }

    private void _OnGuildPlayerRank(int errCode, Guild_player_rankDown down)
    {
        if (errCode == 0)
        {
            // Only the reply's others part goes out with the notification.
            SendNotification(GuildNotes.GUILD_PLAYER_RANK_DATA, down.others);
        }
    }

    private void _OnGuildTeam(int errCode, GetGuildTeamDown down)
    {
        if (errCode == 0)
        {
            maxEditorTeamCount = down.maxGuildEditorTeamCount;
            // A null team array becomes an empty list. Sorting by teamID keeps the list in
            // team-number order whatever order the server sends.
            guildTeam = new List<GuildTeam>(down.teams ?? new GuildTeam[0]);
            guildTeam.Sort((a, b) => a.teamID.CompareTo(b.teamID));
            SendNotification(GuildNotes.UPDATE_EDITOR_GUILD_FIGHT_TEAM);
        }
    }

    private void _OnGuildTeamChanged(int errCode)
    {
        if (errCode == 0)
        {
            // Team edits answer with only an error code, so the teams are fetched again to show
            // the result.
            ProtocolManager.Send(PackageType.GUILD_GET_GUILD_TEAMS, null);
        }
    }
    #endregion

    // The attack's formation: my fight teams against the enemy's; confirming sends the attack, leaving unlocks him.
    private void _OpenAttackFormation(EnemyPlayerInfo enemy)
    {
        // The cancel lambda captures this enemy, so it unlocks him even if _attackedEnemy is
        // replaced before the player leaves.
        ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation
        {
            type = 6,
            maxTeamCount = FormationProxy.MAX_GUILD_TEAM_COUNT,
            otherInfo = enemy,
            onConfirm = _SendFight,
            onCancel = () => CancelLocking(enemy.playerId)
        });
    }

    // The fight teams made in the formation (type 11, GuildTeamEditorPanel), read before it closes.
    private void _ReadEditedTeams(List<EditorGuildTeamUp> teams)
    {
        FormationProxy formation = Facade.RetrieveProxy(FormationProxy.NAME) as FormationProxy;
        // Each key becomes a byte team id and each hero list becomes its template ids, in the
        // dictionary's order.
        foreach (KeyValuePair<int, List<HeroData>> team in formation.guildTeam)
        {
            teams.Add(new EditorGuildTeamUp { teamID = (byte)team.Key, teamersId = team.Value.ConvertAll(h => h.tplID).ToArray() });
        }
    }

    // The attack's rounds: the fight teams saved in the formation (30035).
    private void _SendFight()
    {
        List<Guild_FightRoundItem> rounds = new List<Guild_FightRoundItem>();
        // Reads slots 1 to MAX_GUILD_TEAM_COUNT under the same saved-team key that _EnterFight
        // later reads, and skips empty slots, so round numbers can have gaps. For example, teams
        // in slots 1 and 3 send rounds 1 and 3 only.
        for (int i = 1; i <= FormationProxy.MAX_GUILD_TEAM_COUNT; i++)
        {
            List<int> ids = HeroManager.instance.GetTeamIDsFromPlayerPrefs(6, i);
            if (ids.Count > 0)
            {
                rounds.Add(new Guild_FightRoundItem { round = (byte)i, heroIds = ids.ToArray() });
            }
        }
        // The target is the enemy kept by GuildFightOffenive.
        ProtocolManager.Send(PackageType.GUILD_FIGHT, new Guild_FightUp { playerId = _attackedEnemy.playerId, rounds = rounds.ToArray() });
    }

    // In GuildProxy.Fight.cs: the battle and the video (DotaModule).
    partial void _EnterFight(Guild_FightDown down);
    /// <summary>
    /// Both are partial void methods, so calls to them would compile away if no part supplied a
    /// body; _OnFight and _OnFightVideo depend on GuildProxy.Fight.cs being built with this class.
    /// </summary>
    partial void _PlayVideo(byte[] video);
}
