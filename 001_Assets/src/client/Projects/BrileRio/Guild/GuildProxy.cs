using System.Collections.Generic;
using PureMVC.Patterns;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// The guild's state from the 300xx replies: the guild list, applications, fight teams and fight pages.
// The battle and the videos are in GuildProxy.Fight.cs.
public partial class GuildProxy : Proxy
{
    public new static string NAME = "GuildProxy";

    public static bool isWaitingForFightInfo;
    public static bool isWatchingVideo;
    public static string fightingEnemyName;
    public static string enemyGuildName;

    public List<Search_guildDown> searchGuildData = new List<Search_guildDown>();
    public List<long> appliedGuildIds = new List<long>();
    public Dictionary<GuildManager.GuildFightPromotingType, int> maxEnemyPower = new Dictionary<GuildManager.GuildFightPromotingType, int>();

    public byte maxEditorTeamCount;
    public List<GuildTeam> guildTeam = new List<GuildTeam>();
    public List<byte> editorTeamList = new List<byte>();

    private EnemyPlayerInfo _attackedEnemy;

    public GuildProxy()
        : base(NAME)
    {
    }

    public override void OnRegister()
    {
        ProtocolManager.AddListener<PtAction<Search_guildDown[]>>(30004, _OnSearchGuild);
        ProtocolManager.AddListener<PtAction<Get_applied_guildsDown[]>>(30024, _OnAppliedGuilds);
        ProtocolManager.AddListener<PtAction<Guild_createDown>>(30001, _OnCreateGuild);
        ProtocolManager.AddListener(30002, _OnJoinGuild);
        ProtocolManager.AddListener(30003, _OnCancelJoinGuild);
        ProtocolManager.AddListener(30007, _OnQuitGuild);
        ProtocolManager.AddListener<PtAction<GuildBeRemovedDown>>(30038, _OnBeRemoved);
        ProtocolManager.AddListener<PtAction<GuildUpdatePowreDown>>(30037, _OnPowerUpdated);
        ProtocolManager.AddListener(30012, _OnNoticePublished);
        ProtocolManager.AddListener<PtAction<Get_applied_memberDowm>>(30025, _OnAppliedMember);
        ProtocolManager.AddListener(30015, _OnApplierAccepted);
        ProtocolManager.AddListener(30026, _OnApplierRefused);
        ProtocolManager.AddListener(30014, _OnMembersChanged);
        ProtocolManager.AddListener(30016, _OnMembersChanged);
        ProtocolManager.AddListener(30017, _OnMembersChanged);
        ProtocolManager.AddListener<PtAction<Guild_player_infoDown>>(30027, _OnPlayerInfo);
        ProtocolManager.AddListener<PtAction<Guild_fight_infoDown>>(30030, _OnFightInfo);
        ProtocolManager.AddListener(30031, _OnOffensive);
        ProtocolManager.AddListener<PtAction<Guild_FightDown>>(30035, _OnFight);
        ProtocolManager.AddListener<PtAction<Guild_fight_statistics[]>>(30034, _OnFightStatistics);
        ProtocolManager.AddListener<PtAction<GuildFightVideoDown>>(30036, _OnFightVideo);
        ProtocolManager.AddListener<PtAction<GetGuildApplyModeDown>>(30043, _OnApplyModeSet);
        ProtocolManager.AddListener<PtAction<Guild_rankDown>>(21002, _OnGuildRank);
        ProtocolManager.AddListener<PtAction<Guild_player_rankDown>>(21003, _OnGuildPlayerRank);
        ProtocolManager.AddListener<PtAction<GetGuildTeamDown>>(30100, _OnGuildTeam);
        ProtocolManager.AddListener(30101, _OnGuildTeamChanged);
        ProtocolManager.AddListener(30102, _OnGuildTeamChanged);
    }

    public override void OnRemove()
    {
        ProtocolManager.RemoveListener<PtAction<Search_guildDown[]>>(30004, _OnSearchGuild);
        ProtocolManager.RemoveListener<PtAction<Get_applied_guildsDown[]>>(30024, _OnAppliedGuilds);
        ProtocolManager.RemoveListener<PtAction<Guild_createDown>>(30001, _OnCreateGuild);
        ProtocolManager.RemoveListener(30002, _OnJoinGuild);
        ProtocolManager.RemoveListener(30003, _OnCancelJoinGuild);
        ProtocolManager.RemoveListener(30007, _OnQuitGuild);
        ProtocolManager.RemoveListener<PtAction<GuildBeRemovedDown>>(30038, _OnBeRemoved);
        ProtocolManager.RemoveListener<PtAction<GuildUpdatePowreDown>>(30037, _OnPowerUpdated);
        ProtocolManager.RemoveListener(30012, _OnNoticePublished);
        ProtocolManager.RemoveListener<PtAction<Get_applied_memberDowm>>(30025, _OnAppliedMember);
        ProtocolManager.RemoveListener(30015, _OnApplierAccepted);
        ProtocolManager.RemoveListener(30026, _OnApplierRefused);
        ProtocolManager.RemoveListener(30014, _OnMembersChanged);
        ProtocolManager.RemoveListener(30016, _OnMembersChanged);
        ProtocolManager.RemoveListener(30017, _OnMembersChanged);
        ProtocolManager.RemoveListener<PtAction<Guild_player_infoDown>>(30027, _OnPlayerInfo);
        ProtocolManager.RemoveListener<PtAction<Guild_fight_infoDown>>(30030, _OnFightInfo);
        ProtocolManager.RemoveListener(30031, _OnOffensive);
        ProtocolManager.RemoveListener<PtAction<Guild_FightDown>>(30035, _OnFight);
        ProtocolManager.RemoveListener<PtAction<Guild_fight_statistics[]>>(30034, _OnFightStatistics);
        ProtocolManager.RemoveListener<PtAction<GuildFightVideoDown>>(30036, _OnFightVideo);
        ProtocolManager.RemoveListener<PtAction<GetGuildApplyModeDown>>(30043, _OnApplyModeSet);
        ProtocolManager.RemoveListener<PtAction<Guild_rankDown>>(21002, _OnGuildRank);
        ProtocolManager.RemoveListener<PtAction<Guild_player_rankDown>>(21003, _OnGuildPlayerRank);
        ProtocolManager.RemoveListener<PtAction<GetGuildTeamDown>>(30100, _OnGuildTeam);
        ProtocolManager.RemoveListener(30101, _OnGuildTeamChanged);
        ProtocolManager.RemoveListener(30102, _OnGuildTeamChanged);
    }

    #region Requests
    public void GetAllGuildList()
    {
        ProtocolManager.Send(30004, null);
        ProtocolManager.Send(30024, null);
    }

    public void GetGuildInfo(long guildId)
    {
        ProtocolManager.Send(30010, new Get_guildUp(guildId));
    }

    public void GuildOneselfInfo()
    {
        ProtocolManager.Send(30000, null);
    }

    public void CreatGuild(string name)
    {
        ProtocolManager.Send(30001, new Guild_createUp { guild_name = name });
    }

    public void JoinGuild(long guildId)
    {
        ProtocolManager.Send(30002, new Guild_apply_joinUp { guild_id = guildId });
    }

    public void CancelJoinGuild(long guildId)
    {
        ProtocolManager.Send(30003, new Guild_cancel_joinUp { guild_id = guildId });
    }

    public void GuildMembers(long guildId)
    {
        ProtocolManager.Send(30013, new Get_guild_memberUp { guild_id = guildId });
    }

    public void QuitGuild()
    {
        ProtocolManager.Send(30007, null);
    }

    public void PulibshNotice(string notice)
    {
        ProtocolManager.Send(30012, new Publish_guild_noticeUp { notice = notice });
    }

    public void GetAppliedMember()
    {
        ProtocolManager.Send(30025, null);
    }

    public void AddGuildMember(long playerId)
    {
        ProtocolManager.Send(30015, new Add_guild_memberUp { player_id = playerId });
    }

    public void RefusalGuildMember(long playerId)
    {
        ProtocolManager.Send(30026, new Refusal_guild_memberUp { player_id = new long[] { playerId } });
    }

    public void DeleteGuildMember(long playerId)
    {
        ProtocolManager.Send(30014, new Delete_guild_memberUp { player_id = playerId });
    }

    public void SetGuildManager(long playerId)
    {
        ProtocolManager.Send(30016, new Set_guild_managerUp { player_id = playerId });
    }

    public void CancelGuildManager(long playerId)
    {
        ProtocolManager.Send(30017, new Cancel_guild_managerUp { player_id = playerId });
    }

    public void TransferOwer(long playerId)
    {
        ProtocolManager.Send(30008, new Trans_guild_ownerUp { player_id = playerId });
    }

    public void GuildPlayerInfo(long playerId, byte type)
    {
        ProtocolManager.Send(30027, new Guild_player_infoUp { player_id = playerId, type = type });
    }

    public void SetGuildApplyMode(byte autoAgree)
    {
        ProtocolManager.Send(30043, new SetGuildApplyModeUp { autoAgree = autoAgree });
    }

    public void GuildFightInfo(byte page)
    {
        ProtocolManager.Send(30030, new Guild_fight_infoUp { page = page });
    }

    public void GetGuildFightTime()
    {
        ProtocolManager.Send(30039, null);
    }

    // Locks the enemy member (30031); the formation opens once the server agrees.
    public void GuildFightOffenive(long playerId, short icon, EnemyPlayerInfo enemy)
    {
        _attackedEnemy = enemy;
        ProtocolManager.Send(30031, new Guild_fight_offensiveUp { playerId = playerId });
    }

    public void CancelLocking(long playerId)
    {
        ProtocolManager.Send(30033, new Guild_fight_cancel_locking { playerId = playerId });
    }

    public void FightStatistics()
    {
        ProtocolManager.Send(30034, null);
    }

    public void GuildFightVideo(long videoTimeStamp)
    {
        ProtocolManager.Send(30036, new GuildFightVideoUp { videoTimeStamp = videoTimeStamp });
    }

    public void GetGuildRank()
    {
        ProtocolManager.Send(21002, null);
    }

    public void GetGuildPlayerRank()
    {
        ProtocolManager.Send(21003, null);
    }

    public void GetGuildActivityRank()
    {
        ProtocolManager.Send(21013, null);
    }

    // Sends the fight teams made in the formation (30101).
    public void SendGuildDefindTeam()
    {
        List<EditorGuildTeamUp> teams = new List<EditorGuildTeamUp>();
        _ReadEditedTeams(teams);
        ProtocolManager.Send(30101, teams.ToArray());
    }

    // Two teams chosen in turn swap places (30102).
    public void AddSelectTeam(byte teamId)
    {
        if (!editorTeamList.Contains(teamId))
        {
            editorTeamList.Add(teamId);
        }
        if (editorTeamList.Count >= 2)
        {
            ProtocolManager.Send(30102, new ChangeGuildTeamUp { from = editorTeamList[0], to = editorTeamList[1] });
            editorTeamList.Clear();
        }
    }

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
            searchGuildData = new List<Search_guildDown>(down ?? new Search_guildDown[0]);
            SendNotification(GuildNotes.SHOW_ALL_GUILD_LIST);
        }
    }

    private void _OnAppliedGuilds(int errCode, Get_applied_guildsDown[] down)
    {
        if (errCode == 0)
        {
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
            GetAppliedMember();
            _OnMembersChanged(errCode);
        }
    }

    private void _OnApplierRefused(int errCode)
    {
        if (errCode == 0)
        {
            GetAppliedMember();
        }
    }

    private void _OnMembersChanged(int errCode)
    {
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
            SendNotification(GuildNotes.GUILD_RANK_DATA, new Guild_rankDown[] { down });
        }
    }

    private void _OnGuildPlayerRank(int errCode, Guild_player_rankDown down)
    {
        if (errCode == 0)
        {
            SendNotification(GuildNotes.GUILD_PLAYER_RANK_DATA, down.others);
        }
    }

    private void _OnGuildTeam(int errCode, GetGuildTeamDown down)
    {
        if (errCode == 0)
        {
            maxEditorTeamCount = down.maxGuildEditorTeamCount;
            guildTeam = new List<GuildTeam>(down.teams ?? new GuildTeam[0]);
            guildTeam.Sort((a, b) => a.teamID.CompareTo(b.teamID));
            SendNotification(GuildNotes.UPDATE_EDITOR_GUILD_FIGHT_TEAM);
        }
    }

    private void _OnGuildTeamChanged(int errCode)
    {
        if (errCode == 0)
        {
            ProtocolManager.Send(30100, null);
        }
    }
    #endregion

    // The attack's formation: my fight teams against the enemy's; confirming sends the attack, leaving unlocks him.
    private void _OpenAttackFormation(EnemyPlayerInfo enemy)
    {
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
        foreach (KeyValuePair<int, List<HeroData>> team in formation.guildTeam)
        {
            teams.Add(new EditorGuildTeamUp { teamID = (byte)team.Key, teamersId = team.Value.ConvertAll(h => h.tplID).ToArray() });
        }
    }

    // The attack's rounds: the fight teams saved in the formation (30035).
    private void _SendFight()
    {
        List<Guild_FightRoundItem> rounds = new List<Guild_FightRoundItem>();
        for (int i = 1; i <= FormationProxy.MAX_GUILD_TEAM_COUNT; i++)
        {
            List<int> ids = HeroManager.instance.GetTeamIDsFromPlayerPrefs((byte)6, i);
            if (ids.Count > 0)
            {
                rounds.Add(new Guild_FightRoundItem { round = (byte)i, heroIds = ids.ToArray() });
            }
        }
        ProtocolManager.Send(30035, new Guild_FightUp { playerId = _attackedEnemy.playerId, rounds = rounds.ToArray() });
    }

    // In GuildProxy.Fight.cs: the battle and the video (DotaModule).
    partial void _EnterFight(Guild_FightDown down);
    partial void _PlayVideo(byte[] video);
}
