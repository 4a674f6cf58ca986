/*
 * Holds the formation screen state: the hero pool the player may pick from, the team being edited,
 * and, for types 6 and 11, four numbered guild teams. OnRegister loads saved team ids from player
 * prefs, keyed by type and a slot number, and filters the hero pool by type. JoinTeam, QuitTeam,
 * ChangeTeam and ResetTeam edit the team and send the matching FormationNotes so the mediator can
 * redraw. SaveAndQuit writes teams back and runs the confirm callback; Quit runs the cancel
 * callback and removes the module.
 */
using PureMVC.Patterns;
using System.Collections.Generic;
using System;
using NetProtocol;
using Basic.Managers;

//阵型模块外部最好不要直接修改proxy的内部属性，应使用代理提供的方法
public class FormationProxy : Proxy
{
    public static new string NAME = "FormationProxy";
    public enum FilterType:int
    {
        All = 0,
        Front,
        Middle,
        Back
    }

    /// <summary>
    /// Type 3 only offers heroes at or above this level.
    /// </summary>
    public const int EXPEDITION_HERO_LEVEL_LIMIT = 20;
    /// <summary>
    /// JoinTeam refuses new members once the team holds this many.
    /// </summary>
    public const int MAX_TEAMER = 5;
    public const int MAX_GUILD_TEAM_COUNT = 4;

    public bool removeFormationModuleFinish = true;

    private byte _type = 1;
    private List<HeroData> _team = new List<HeroData>();
    private int _currentTeamNum;
    /// <summary>
    /// For types 6 and 11, maps team numbers 1 to 4 to their member lists. _team is a separate list
    /// copied from the entry for _currentTeamNum.
    /// </summary>
    public Dictionary<int, List<HeroData>> guildTeam = new Dictionary<int, List<HeroData>>();
    /// <summary>
    /// For type 6, these are the enemy's teams taken from otherInfo. A guild team number keeps its
    /// saved members only if the enemy team with that id has heroes and is available.
    /// </summary>
    public List<PlayerTeams> enemy;
    private List<HeroData> _heroes = new List<HeroData>();

    private int _maxTeamCount;

    private MutualFormation _mutual;
    private object _otherInfo;

    public FormationProxy(MutualFormation mutual)
        : base(NAME)
    {
        _mutual = mutual;
        _type = _mutual.type;
        _maxTeamCount= _mutual.maxTeamCount;
        _otherInfo = _mutual.otherInfo;
    }

    public byte type
    {
        get { return _type; }
    }

    public List<HeroData> team
    {
        get { return _team; }
    }

    public List<HeroData> heroes
    {
        get { return _heroes; }
    }

    public int currentTeamNum
    {
        get { return _currentTeamNum; }
    }

    public int maxTeamCount
    {
        get { return _maxTeamCount; }
    }

    public override void OnRegister()
    {
        // Stays 0, meaning no guild team, for every type other than 6 and 11.
        _currentTeamNum = 0;
        guildTeam = new Dictionary<int, List<HeroData>>();

        if (_type == 6||_type==11)
        {
            if (_type == 6)
            {
                enemy = new List<PlayerTeams>(((EnemyPlayerInfo)_otherInfo).teams);
            }
            for (int i = 1; i <= MAX_GUILD_TEAM_COUNT; i++)
            {
                guildTeam.Add(i, HeroManager.instance.GetTeamIDsFromPlayerPrefs(_type, i).ConvertAll<HeroData>(id => HeroManager.instance.GetHeroByPetid(id)));
            }
            _currentTeamNum = 1;
            if (_type== 6)
            {
                // Picks the first enemy team id, counting up from 1, that has heroes and is
                // available, and clears the guild team for every other id up to enemy.Count.
                // Example: enemy team 1 is empty and teams 2 and 3 are available, so guild team 1
                // is cleared and team 2 becomes current.
                int defaultTeamNum = 0;
                for (int i = 0; i < enemy.Count; i++)
                {
                    PlayerTeams playerTeam = enemy.Find(item => item.teamId == i + 1);
                    if (playerTeam != null)
                    {
                        if (playerTeam.heros.Length > 0 && GuildManager.instance.IsTeamAvailable(playerTeam))
                        {
                            if (defaultTeamNum == 0)
                            {
                                defaultTeamNum = i + 1;
                            }                            
                        }
                        else
                        {
                            guildTeam[i + 1] = new List<HeroData>();
                        }
                    }
                    else
                    {
                        guildTeam[i + 1] = new List<HeroData>();
                    }
                }
                // Falls back to team 1 when no enemy team qualifies.
                _currentTeamNum = defaultTeamNum > 0 ? defaultTeamNum : 1;
            }            
            // Takes a copy, so _team and the stored list are separate objects; JoinTeam and
            // QuitTeam update both.
            _team = new List<HeroData>(guildTeam[_currentTeamNum]);
        }
        else if (_type == 100)
        {
            // Type 100 stores its team under the activity id held in _mutual.id.
            _team = HeroManager.instance.GetTeamIDsFromPlayerPrefs(_type, _mutual.id).ConvertAll<HeroData>(id => HeroManager.instance.GetHeroByPetid(id));
        }
        else
        {
            _team = HeroManager.instance.GetTeamIDsFromPlayerPrefs(_type, 0).ConvertAll<HeroData>(id => HeroManager.instance.GetHeroByPetid(id));
        }
        // The team is kept ordered by queue; JoinTeam relies on this order to insert before the
        // first hero with a larger queue.
        if (_team != null && _team.Count > 1)
        {
            _team.Sort((a, b) => a.queue.CompareTo(b.queue));
        }
        _heroes = _AdjustHeroes();
    }

    private List<HeroData> _AdjustHeroes()
    {
        // GetRange over the whole list builds a new list, so the sorting and filtering below never
        // reorder HeroManager's mercenaries.
        List<HeroData> heroes = HeroManager.instance.mercenaries.GetRange(0, HeroManager.instance.mercenaries.Count);
        heroes = HeroManager.instance.SubHeroByToturial(heroes);
        // Highest level first, and equal levels by ascending tplID. Example: levels 30, 30, 25
        // with tplIDs 7, 3, 9 give the order 3, 7, 9.
        heroes.Sort((a, b) => a.dynamicData.level == b.dynamicData.level ? a.tplID.CompareTo(b.tplID) : b.dynamicData.level.CompareTo(a.dynamicData.level));
        switch (type)
        {
            case 1:
            case 2:
            case 6:
            case 8:
            case 11:
                return heroes;
            case 3:
                return heroes.FindAll(h => h.dynamicData.level >= EXPEDITION_HERO_LEVEL_LIMIT);
            case 100:
                // Type 100 finds the chapter whose activity type equals _mutual.id and uses the
                // limits of that chapter's first turn.
                ActivityTurn activityTurn = BookManager.instance.chapter.Find(c => (int)c.chapter.activityType == _mutual.id).turns[0].turn as ActivityTurn;
                return heroes.FindAll(h => _IsLegalHeroInActivityTurn(h,activityTurn));
            default:
                // Any type not listed above gets an empty pool.
                return new List<HeroData>();

        }
    }

    public void QuitTeam(HeroData hero)
    {
        // Heroes not in the team are ignored. Otherwise the hero is removed from the guild team
        // that holds it, if any, and then from _team.
        if (!_team.Contains(hero))
        {
            return;
        }
        if (GetTeamNum(hero) > 0)
        {
            guildTeam[GetTeamNum(hero)].Remove(hero);
        }
        _team.Remove(hero);
        SendNotification(FormationNotes.TEAM_UPDATE);
    }

    public void JoinTeam(HeroData hero)
    {
        if (_team.Count >= MAX_TEAMER || _team.Contains(hero))
        {
            return;
        }
        // Inserts before the first hero with a larger queue, or appends. Example: queues 10100 and
        // 20200 with a new 10500 give index 1. The same index is used for the guild team list,
        // which must have the same order as _team.
        int index = _team.FindIndex(h => h.queue > hero.queue);
        if (index >= 0)
        {
            _team.Insert(index, hero);
            if (type == 6 || type == 11)
            {
                guildTeam[_currentTeamNum].Insert(index, hero);
            }
        }
        else
        {
            _team.Add(hero);
            if (type == 6 || type == 11)
            {
                guildTeam[_currentTeamNum].Add(hero);
            }
        }
        SendNotification(FormationNotes.TEAM_UPDATE);
    }

    public bool IsInTeam(HeroData hero)
    {
        return _team.Contains(hero);
    }

    public void ChangeTeam(int teamNum)
    {
        // Saves the working team into the current slot, then loads a copy of the target slot.
        // teamNum must be a key in guildTeam, which is 1 to 4 after OnRegister for types 6 and 11.
        guildTeam[_currentTeamNum] = new List<HeroData>(_team);
        _team = new List<HeroData>(guildTeam[teamNum]);
        _currentTeamNum = teamNum;
        SendNotification(FormationNotes.TEAM_CHANGE);
    }

    public int GetTeamNum(HeroData hero)
    {
        // Returns the key of the first guild team found holding the hero, or 0 when none does; 0
        // is never a team key.
        foreach (KeyValuePair<int,List<HeroData>> team in guildTeam)
        {
            if (team.Value.Contains(hero))
            {
                return team.Key;
            }
        }
        return 0;
    }

    public void ResetTeam()
    {
        for (int i = 1; i <= 4; i++)
        {
            // Removing every non-null entry empties each list while keeping the same list objects.
            guildTeam[i].RemoveAll(item => item != null);
        }
        _team.RemoveAll(item => item != null);
        _currentTeamNum = 1;
        // Type 6 then selects the first enemy team id, counting up from 1, that has heroes and is
        // available, as OnRegister does; other types stay on team 1.
        if (_type == 6)
        {
            for (int i = 0; i < enemy.Count; i++)
            {
                PlayerTeams playerTeam = enemy.Find(item => item.teamId == i + 1);
                if (playerTeam != null)
                {
                    if (playerTeam.heros.Length > 0 && GuildManager.instance.IsTeamAvailable(playerTeam))
                    {
                        _currentTeamNum = playerTeam.teamId;
                        break;
                    }
                }
            }
        }
        SendNotification(FormationNotes.TEAM_RESET);
    }

    private bool _IsLegalHeroInActivityTurn(HeroData hero, ActivityTurn turn)
    {
         // A hero is legal when its type is in heroTypeLimit and, if heroLimit is non-empty, its
         // tplID is listed there; an empty heroLimit allows any template.
         return turn.heroTypeLimit.Exists(item=>item==hero.type)&&(turn.heroLimit.Count>0?turn.heroLimit.Exists(item=>item==hero.tplID):true);
    }

    public List<HeroData> GetFilterHeroes(FilterType filterType)
    {
        if (filterType == FilterType.All)
        {
            return heroes;
        }
        // FilterType values 1 to 3 match queue / 10000; for example, Middle (2) keeps queues 20000
        // to 29999.
        return heroes.FindAll(h => h.queue / 10000 == (int)filterType);
    }

    public int teamPower
    {
        get
        {
            int total = 0;
            foreach (HeroData h in _team)
            {
                total += h.power;
            }
            return total;
        }
    }

    public override void OnRemove()
    {
        _currentTeamNum = 0;
        _heroes = null;
        _team = null;
        _mutual = null;
    }

    public void SaveAndQuit()
    {
        if (_type != 6&&_type!=11)
        {
            // Ids are stored as int lists per type and slot; OnRegister turns them back into
            // heroes with GetHeroByPetid.
            List<int> teamIds = _team.ConvertAll(h => h.dynamicData.tplID);
            if (_type == 100)
            {
                HeroManager.instance.SaveTeamIDsFromPlayerPrefs(_type, teamIds, _mutual.id);
            }
            else
            {
                HeroManager.instance.SaveTeamIDsFromPlayerPrefs(_type, teamIds, 0);
            }
            if (_type == 2)
            {
                // Type 2 also sends the team ids and their summed power to the server as message
                // 64004.
                ProtocolManager.Send(64004, new Update_teamUp { hero_id = teamIds.ToArray(), team_power = teamPower });
            }
        }
        // Type 6 saves all four guild teams under slots 1 to 4; type 11 is excluded from both save
        // branches.
        if (_type == 6)
        {
            for (int i = 1; i <= 4; i++)
            {
                HeroManager.instance.SaveTeamIDsFromPlayerPrefs((byte)6,
                    guildTeam[i].ConvertAll(item => item.tplID), i);
            }
        }
        
        if (_mutual.onConfirm != null)
        {
            _mutual.onConfirm();
        }
    }

    public void Quit()
    {
        // When quitWithoutTeamSetting is set, type 2 cannot be left with an empty team: a hint is
        // shown and the method returns before the module is removed.
        if (_mutual.quitWithoutTeamSetting)
        {
            List<int> teamIds = _team.ConvertAll(h => h.dynamicData.tplID);
            if (teamIds.Count == 0 && _type == 2)
            {
                Hint.Show(OTManager.Get("no_pvp_defend_team", new string[0]));
                return;
            }
        }
        if (_mutual.onCancel != null)
        {
            _mutual.onCancel();
        }
        // The cancel callback has already run before the module is removed.
        ModuleManager.instance.RemoveAdditionalModule(typeof(FormationModule));
        
    }
}
