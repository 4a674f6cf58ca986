/*
 * Holds the expedition state received from the server and drives the UI through notifications.
 * OnRegister subscribes a handler for each of protocols 26000, 26001, 26002, 26003 and 26006, and
 * OnRemove drops the same five. The public request methods send on those ids, plus 26007. Each
 * successful reply stores its data and sends an ExpeditionNote for the mediator. The 26000 reply
 * also rebuilds HeroManager.usedHeroData, which the fight command reads for carried-over hp and
 * mp, and removes dead heroes from the saved expedition team.
 */
using UnityEngine;
using PureMVC.Patterns;
using Basic.Managers;
using NetProtocol;
using Basic.Net.Protocol;
using System;
using System.Collections.Generic;

public class ExpeditionProxy : Proxy {

    public static string NAME = "ExpeditionProxy";

    public ExpeditionProxy():base(NAME) { }

    /// <summary>
    /// 货币类型为5，代表远征货币；
    /// </summary>
    public const int CURRENCY_TYPE = 5;

    /// <summary>
    /// 普通难度；
    /// </summary>
    public const byte DIFFICULTY_NORMAL = 1;

    /// <summary>
    /// 困难难度；
    /// </summary>
    public const byte DIFFICULTY_HARD = 2;

    /// <summary>
    /// 最大等级；
    /// </summary>
    public const int MAX_LEVEL = 15; public const int MaxStageLevel = MAX_LEVEL;

    /// <summary>
    /// 远征数据；
    /// </summary>
    private GetExpeditionDateDown _getExpeditionDataDown;
    /// <summary>
    /// Stays null until the first successful 26000 reply.
    /// </summary>
    public GetExpeditionDateDown getExpeditionDataDown {
        get {
            return _getExpeditionDataDown;
        }
    }

    /// <summary>
    /// 查看他人远征队伍阵容信息;
    /// </summary>
    private CheckExpeditionHeroDateDown _checkExpeditionHeroDateDown;
    public CheckExpeditionHeroDateDown checkExpeditionHeroDateDown {
        get {
            return _checkExpeditionHeroDateDown;
        }
    }

    /// <summary>
    /// 当前一键领取的物品，用于界面；
    /// </summary>
    private GetExpeditionRewardDown[] _getExpeditionRewardDown;
    public GetExpeditionRewardDown[] getExpeditionRewardDown {
        get {
            return _getExpeditionRewardDown;
        }
    }

    /// <summary>
    /// 当前选择的奖励；
    /// </summary>
    public int currentSelectReward;

    /// <summary>
    /// 当前选中的等级；
    /// </summary>
    public int currentSelectLevel;

    /// <summary>
    /// 远征界面距离顶部的距离；
    /// </summary>
    public Vector3 expeditionPanelPos;

    public override void OnRegister() {
        // The saved panel position and both selections start from zero on each registration.
        expeditionPanelPos = Vector3.zero;
        ProtocolManager.AddListener<PtAction<GetExpeditionDateDown>>(26000, _OnExpeditionDataDown);
        ProtocolManager.AddListener<PtAction<UpdateExpeditionDateDown>>(26001, _OnExpeditionHeroDataDown);
        ProtocolManager.AddListener<PtAction<CheckExpeditionHeroDateDown>>(26003, _OnCheckExpeditionDataDown);
        ProtocolManager.AddListener<PtAction<GetExpeditionRewardDown[]>>(26006, _OnExpeditionRewardDown);
        // 26002 carries no body, so the plain PtAction handler receives only the error code.
        ProtocolManager.AddListener<PtAction>(26002, _OnResetExpeditionDown);

        currentSelectReward = 0;
        currentSelectLevel = 0;
    }

    void _OnResetExpeditionDown(int errCode) {
        if(errCode == 0) {
            expeditionPanelPos = Vector3.zero;
            // Zeroes the saved panel position before asking the open panel to reposition itself.
            SendNotification(ExpeditionNote.RESET_EXPEDITIONPANEL_POS);
        }
    }
 
    public override void OnRemove() {
        // Must remove the same delegates, with the same generic types, that OnRegister added;
        // otherwise the handlers stay subscribed after the module is disposed.
        ProtocolManager.RemoveListener<PtAction<GetExpeditionDateDown>>(26000, _OnExpeditionDataDown);
        ProtocolManager.RemoveListener<PtAction<UpdateExpeditionDateDown>>(26001, _OnExpeditionHeroDataDown);
        ProtocolManager.RemoveListener<PtAction<CheckExpeditionHeroDateDown>>(26003, _OnCheckExpeditionDataDown);
        ProtocolManager.RemoveListener<PtAction<GetExpeditionRewardDown[]>>(26006, _OnExpeditionRewardDown);
        ProtocolManager.RemoveListener<PtAction>(26002, _OnResetExpeditionDown);


        currentSelectReward = 0;
        currentSelectLevel = 0;
    }

    /// <summary>
    /// 获取远征数据；
    /// </summary>
    public void GetExpeditionData() {
        // Requests the full expedition data; the reply is handled by _OnExpeditionDataDown.
        ProtocolManager.instance.SendMessage(26000, null);
    }

    /// <summary>
    /// 发送重置远征，困难模式 暂时无用；
    /// </summary>
    public void SendResetExpedition(byte difficulty) {
        ProtocolManager.instance.SendMessage(26002, difficulty);
    }

    /// <summary>
    /// 远征等级确定函数；
    /// </summary>
    /// <param name="difficulty"></param>
    public void SetupExpeditionDifficulty(byte difficulty) {
        // No reply handler for 26007 is registered in this proxy.
        ProtocolManager.instance.SendMessage(26007, difficulty);
    }

    /// <summary>
    /// 查询玩家英雄队伍；
    /// </summary>
    public void CheckExpeditionHeroData(Int16 level) {
        // The reply arrives on 26003 and opens the other-team panel.
        ProtocolManager.instance.SendMessage(26003, new CheckExpeditionHeroDateUp() { level = level});
    }

    /// <summary>
    /// 领取奖励；
    /// </summary>
    public void GetExpeditionReward() {
        ProtocolManager.instance.SendMessage(26006, null);
    }

    void _OnExpeditionRewardDown(int errCode, GetExpeditionRewardDown[] down = null) {
        if(errCode == 0) {
            // Stored before sorting, so the array the property returns is the one sorted in place.
            _getExpeditionRewardDown = down;
            // Higher type sorts first. Within one type, items whose goods entity has CURRENCY_TYPE
            // go after the rest, and template id 0 counts as non-currency. Example: a type-1 item,
            // a type-2 currency item and a type-2 ordinary item sort as type-2 ordinary, type-2
            // currency, then type 1.
            Array.Sort(getExpeditionRewardDown, delegate (GetExpeditionRewardDown d1, GetExpeditionRewardDown d2) {
                if(d1.type < d2.type) {
                    return 1;
                }
                else if(d1.type == d2.type) {
                    GoodsEntity entity1 = d1.itemTplId == 0 ? null : ItemManager.instance.GetGoodsEntity(d1.itemTplId);
                    GoodsEntity entity2 = d2.itemTplId == 0 ? null : ItemManager.instance.GetGoodsEntity(d2.itemTplId);
                    int rank1 = (entity1 != null && entity1.type == ExpeditionProxy.CURRENCY_TYPE) ? 1 : 0;
                    int rank2 = (entity2 != null && entity2.type == ExpeditionProxy.CURRENCY_TYPE) ? 1 : 0;
                    return rank1.CompareTo(rank2);
                }
                return -1;
            });
            SendNotification(ExpeditionNote.SHOW_GET_EXPEDITION_REWARD_PANEL);
        }
    }

    void _OnCheckExpeditionDataDown(int errCode, CheckExpeditionHeroDateDown down = null) {
        if(errCode == 0) {
            _checkExpeditionHeroDateDown = down;
            SendNotification(ExpeditionNote.SHOW_EXPEDITION_OTHER_TEAMDATA_PANEL);
        }
    }

    void _OnExpeditionHeroDataDown(int errCode, UpdateExpeditionDateDown down = null) {
        if(errCode == 0) {
            // Updates fields of the stored 26000 reply in place, so it expects that reply to have
            // arrived already.
            this.getExpeditionDataDown.currentLevel = down.currentLevel;
            this.getExpeditionDataDown.getRewardCount = down.getRewardCount;
            SendNotification(ExpeditionNote.UPDATE_EXPEDITION_PANEL);
        }
    }

    void _OnExpeditionDataDown(int errCode, GetExpeditionDateDown down = null) {
        if(errCode == 0) {
            _getExpeditionDataDown = down;
            // An empty usedHeroList only resets usedHeroData to empty and leaves the saved team
            // untouched.
            if (getExpeditionDataDown.usedHeroList.Length > 0) {
                HeroManager.instance.usedHeroData = new Dictionary<int, HeroManager.UserHeroData>();
                for (int i = 0; i < getExpeditionDataDown.usedHeroList.Length; i++) {
                    // Keyed by hero template id; Dictionary.Add throws if the list repeats an id.
                    HeroManager.instance.usedHeroData.Add(getExpeditionDataDown.usedHeroList[i].heroTplId, new HeroManager.UserHeroData() { heroHp = getExpeditionDataDown.usedHeroList[i].heroHp, heroMp = getExpeditionDataDown.usedHeroList[i].heroMp, maxHp = getExpeditionDataDown.usedHeroList[i].maxHp });
                }
                //移除阵容中阵亡的英雄；
                List<int> ids = HeroManager.instance.GetTeamIDsFromPlayerPrefs((int)DotaType.Expedition, 0);
                Log.Debug(ids.Count);
                Log.Debug(HeroManager.instance.usedHeroData.Count);
                if (ids.Count > 0 && HeroManager.instance.usedHeroData.Count > 0) {
                    // Drops saved team ids whose recorded hp is exactly 0, while ids with no
                    // record stay. Example: team [11, 12] with hero 12 at hp 0 is saved back as
                    // [11].
                    ids.RemoveAll((int item) => {
                        return HeroManager.instance.usedHeroData.ContainsKey(item) && HeroManager.instance.usedHeroData[item].heroHp == 0;
                    });
                }
                // Saved back even when nothing was removed.
                HeroManager.instance.SaveTeamIDsFromPlayerPrefs((int)DotaType.Expedition, ids, 0);
            }
            else {
                HeroManager.instance.usedHeroData = new Dictionary<int, HeroManager.UserHeroData>();
            }
            // Notifies only on success; a failed reply is just logged.
            SendNotification(ExpeditionNote.UPDATE_EXPEDITION_PANEL);
        }
        else {
            Log.Debug("等级不足");
            Log.Debug("errCode" + errCode);
        }
    }

    /// <summary>
    /// 保存远征界面顶部的距离；
    /// </summary>
    public void SaveExpedionPanelPos(Vector3 pos) {
        // Only stores the value; the proxy sends no notification for this change.
        expeditionPanelPos = pos;
    }
}
