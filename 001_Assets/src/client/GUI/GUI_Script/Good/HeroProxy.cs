/*
 * Client-side PureMVC proxy for hero data and hero requests. OnRegister subscribes handlers to the
 * hero reply codes and OnRemove removes the same pairs. The handlers turn replies into
 * notifications, events or stored state. It sends hero requests and builds filtered, sorted hero
 * lists in the shared _heros and _notOwnHeros fields. Quick skill-up presses are counted in
 * _pushSkill and sent as one upload; _isUploadingSkill blocks a second upload until reply code
 * 64009 arrives.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Core;
using PureMVC.Patterns;
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using System;

public class HeroProxy : Proxy
{
    private List<HeroData> _heros = new List<HeroData>();

    public List<HeroData> heros
    {
        get { return _heros; }
    }

    private List<HeroData> _notOwnHeros = new List<HeroData>();

    public List<HeroData> notOwnHeros
    {
        get { return _notOwnHeros; }
    }

    public static string NAME = "HeroProxy";

    private Advance_Good_Info _advance_Good_Info;

    public Advance_Good_Info advance_Good_Info
    {
        get { return _advance_Good_Info; }
    }
    /// <summary>
    /// Queued quick skill-ups: key is the 1-based skill index, value is how many times it was
    /// pressed.
    /// </summary>
    private Dictionary<int, int> _pushSkill = new Dictionary<int, int>();
    private int _pushHeroID;
    public HeroProxy()
          : base(NAME)
    {

    }
    /// <summary>
    /// True from UploadPushSkills sending until the 64009 reply is handled.
    /// </summary>
    private bool _isUploadingSkill;
    public override void OnRegister()
    {
        base.OnRegister();
        ProtocolManager.AddListener<PtAction<Update_heroDown[]>>(64001, _OnUpdateHeroCompelete);
        ProtocolManager.AddListener<PtAction<Update_BuyDown>>(64015, _OnUpdateBuyCompelete);
        ProtocolManager.AddListener<PtAction<ApplyForEvolution>>(64011, _OnEvolutionDown);
        ProtocolManager.AddListener<PtAction<Advance_Good_Info>>(64010, _OnAdvanceDown);
        ProtocolManager.AddListener<PtAction<Get_heroDown>>(64013, _OnGetNewHero);
        ProtocolManager.AddListener<PtAction>(64009, _UpdateSkill);
    }

    public override void OnRemove()
    {
        ProtocolManager.RemoveListener<PtAction<Update_heroDown[]>>(64001, _OnUpdateHeroCompelete);
        ProtocolManager.RemoveListener<PtAction<Update_BuyDown>>(64015, _OnUpdateBuyCompelete);
        ProtocolManager.RemoveListener<PtAction<ApplyForEvolution>>(64011, _OnEvolutionDown);
        ProtocolManager.RemoveListener<PtAction<Advance_Good_Info>>(64010, _OnAdvanceDown);
        ProtocolManager.RemoveListener<PtAction<Get_heroDown>>(64013, _OnGetNewHero);
        ProtocolManager.RemoveListener<PtAction>(64009, _UpdateSkill);
        base.OnRemove();
    }

    /// <summary>
    /// Notifies both hero and skill views whatever the error code.
    /// </summary>
    private void _OnUpdateHeroCompelete(int errorCode, Update_heroDown[] args= null)
    {
        SendNotification("UPDATE_HERO_CONTENT");
        SendNotification("UPDATE_SKILL_CONTENT");
    }

    private void _OnUpdateBuyCompelete(int errorCode, Update_BuyDown args=null)
    {
        if (errorCode == 0)
        {
            SkillTimeManager.instance.skill.point = args.points;
            SkillTimeManager.instance.BuyTimes = args.times;
            SendNotification("HIDE_COIN_EXCHANGE");
        }
    }

    private void _OnEvolutionDown(int errorCode, ApplyForEvolution args = null)
    {
        if (errorCode == 0)
        {
            Log.Debug("进化成功" + args.id);
            EventManager.instance.DispatchEvent(EventManager.instance, "FX_EVOLUTION", args.id);
        }
    }

    /// <summary>
    /// On failure, UI touch input is switched back on.
    /// </summary>
    private void _OnAdvanceDown(int errorCode, Advance_Good_Info args = null)
    {
        if (errorCode == 0)
        {
            _advance_Good_Info = args;
            EventManager.instance.DispatchEvent(EventManager.instance, "FX_ADVANCE", args.id);
        }
        else
        {
            UICamera.disableTouch = false;
        }
    }

    private void _OnGetNewHero(int errorCode, Get_heroDown args = null)
    {
        if (errorCode == 0)
        {
            // Only the first id in the reply is shown. Asset loading, the new-hero panel, the
            // animation panel and the share check run in turn, each as the previous step's
            // callback.
            int _length = args.id.Length;
            if (_length > 0)
            {
                HeroData _hero = HeroManager.instance.GetHeroByPetid(args.id[0]);
                string _msg = OTManager.Get("Hero_get_single_new_hero", _hero.name);
                VersionHelper.instance.LoadHero(_hero.tplID, delegate {
                    Pool.GetUI<GetNewHeroPanel>("GUI_GetNewHeroPanel", true).UpdateGetNewHeroPanel(_hero.tplID, _msg, delegate {
                        Pool.GetUI<NewHeroAnimationPanel>("GUI_NewHeroAnimationPanel", true).SetHeroInfo(_hero.tplID, delegate { _ShareNewHero(_hero);});
                    });
                });
            }
        }
    }

    private void _ShareNewHero(HeroData heroData)
    {
        // Sets the flag when the hero's template id appears in the "data_player_init" template
        // list.
        GuideHeroIdTPlItem[] _guideHeroData = Resourcer.Get<GuideHeroIdTPl>("TPL", "data_player_init").tpls;
        bool _isShareHero=false;
        for(int _i=0;_i<_guideHeroData.Length;_i++)
        {
            if(heroData.tplID==_guideHeroData[_i].id)
            {
                _isShareHero=true;
                break;
            }
        }
    }
    /// <summary>
    /// 当一个筛选种类传入时，返回这个类型的英雄列表
    /// </summary>
    public List<HeroData> GetFilterCanCallHeroes(FilterType filterType)
    {
        // Works on a copy of unmercenaries plus tutorial heroes, sorted by how many of the item
        // with each hero's template id the player holds, most first.
        _notOwnHeros = HeroManager.instance.unmercenaries.GetRange(0, HeroManager.instance.unmercenaries.Count);
        _notOwnHeros = HeroManager.instance.AddHeroByToturial(_notOwnHeros);
        _notOwnHeros.Sort((HeroData a, HeroData b) =>
        {
            return ItemManager.instance.GetGoodsNum(b.tplID).CompareTo(ItemManager.instance.GetGoodsNum(a.tplID));
        });
        List<HeroData> _returnNotOwnHeros = new List<HeroData>();
        for (int i = 0; i < HeroManager.instance.unmercenaries.Count; i++)
        {
            // Heroes whose held count reaches birthSoulStone move from _notOwnHeros to the
            // returned list. The returned list follows unmercenaries order, not the sorted order.
            if (ItemManager.instance.GetGoodsNum(HeroManager.instance.unmercenaries[i].tplID) >= HeroManager.instance.unmercenaries[i].birthSoulStone)
            {
                _returnNotOwnHeros.Add(HeroManager.instance.unmercenaries[i]);
                _notOwnHeros.Remove(HeroManager.instance.unmercenaries[i]);
            }
        }
        if (filterType == FilterType.All) return _returnNotOwnHeros;
        else return _returnNotOwnHeros.FindAll(h => { return (int)h.queue / 10000 == (int)filterType; });
    }

    public List<HeroData> GetFilterHeroes(FilterType filterType)
    {
        _heros = HeroManager.instance.mercenaries.GetRange(0, HeroManager.instance.mercenaries.Count);
        _heros = HeroManager.instance.SubHeroByToturial(_heros);
        _heros.Sort((HeroData a, HeroData b) =>
        {
            // Highest level first; on equal level, highest power first.
            return a.dynamicData.level == b.dynamicData.level ? b.power.CompareTo(a.power) : b.dynamicData.level.CompareTo(a.dynamicData.level);
        });
        // With All, the shared _heros list itself is returned, not a copy.
        if (filterType == FilterType.All) return heros;
        else return heros.FindAll(h => { return (int)h.queue / 10000 == (int)filterType; });
    }

    public List<HeroData> GetFilterNotOwnHeroes(FilterType filterType)
    {
        // Reads the list left by the last GetFilterCanCallHeroes call, so that call must come
        // first.
        if (filterType == FilterType.All) return _notOwnHeros;
        else return _notOwnHeros.FindAll(h => { return (int)h.queue / 10000 == (int)filterType; });
    }
    //更新英雄信息
    public void HeroUpdate(int Id)
    {
        ProtocolManager.Send(64013, new Get_heroUp() { id = Id });
    }

    public void ApplyEvolution(object heroId)
    {
        Log.Debug("发送进化请求");
        ProtocolManager.Send(64011, new ApplyForEvolution() { id = (int)heroId });
    }

    public void ApplyAdvance(object heroId)
    {
        Log.Debug("发送进阶请求");
        ProtocolManager.Send(64010, new ApplyForAdvanceUp() { id = (int)heroId });
    }

    public void UpdateSkill(int index)
    {
        // Skill index is 0-based here and sent 1-based as a byte.
        ProtocolManager.Send(64009, new Update_SkillUp() { id = HeroMediator.currentHeroTplID, index = (byte)(index + 1) });
    }

    public void SendBuySkill()
    {
        ProtocolManager.instance.SendMessage(64015, null);
    }
    /// <summary>
    /// 技能快速升级推送
    /// </summary>
    public void PushSkill(int index, int heroId)
    {
        // Only the last hero id is kept, so queued presses are all sent for that hero. For
        // example, two calls with index 0 give {1:2}.
        _pushHeroID = heroId;
        int _index = index + 1;
        if (!_pushSkill.ContainsKey(_index))
        {
            _pushSkill.Add(_index, 1);
        }

        else
        {
            int _tmpTimes = _pushSkill[_index] + 1;
            _pushSkill[_index] = _tmpTimes;
        }
    }

    public void UploadPushSkills()
    {
        // Does nothing while an upload is in flight or when nothing is queued.
        if (_isUploadingSkill || _pushSkill.Count == 0) return;
        _isUploadingSkill = true;
        Upload_SkillUpItem[] _skillInfo = new Upload_SkillUpItem[_pushSkill.Count];
        var enu = _pushSkill.Keys.GetEnumerator();
        int _loopInt = 0;
        while (enu.MoveNext())
        {
            // Index and count are cast to byte for the message.
            Upload_SkillUpItem _uploadInfo = new Upload_SkillUpItem() { index = (byte)enu.Current, count = (byte)_pushSkill[enu.Current] };
            _skillInfo[_loopInt++] =_uploadInfo;
        }
        Update_SkillUp2 _updateSendInfo = new Update_SkillUp2() { id = _pushHeroID, skills = _skillInfo };
        // The queue is cleared before sending, so presses made during the upload go into the next
        // batch.
        _pushSkill.Clear();
        ProtocolManager.Send(64009, _updateSendInfo);
    }

    private void _UpdateSkill(int errCode)
    {
        // Clears the flag whatever the error code, so another upload may start.
        _isUploadingSkill = false;
    }

    public enum FilterType
    {
        All = 0,
        Front = 1,
        Middle = 2,
        Back = 3,
    }
}
