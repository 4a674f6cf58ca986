/*
 * Enters a battle for a BookTurn and opens the battle module once the server agrees. Execute
 * stores the turn in _turn, listens on protocol 12902 and sends the turn id, type and team 1's
 * hero IDs. The reply handler removes its own listener and reads _turn. On success it builds
 * MutualDotaData from the turn's opponent orders and the server's rewards and factor, then opens
 * DotaModule after flight heroes load. On failure it shows an alert. _turn is cleared after either
 * outcome.
 */
using Basic;
using Basic.Managers;
using Basic.Net.Protocol;
using Config;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

public class EntreCopyFight : SimpleCommand
{
    /// <summary>
    /// Carries the turn from Execute to the reply handler, so the handler depends on Execute having
    /// run first.
    /// </summary>
    private BookTurn _turn;
    public override void Execute(INotification notification)
    {
        _turn = notification.Body as BookTurn;

        // No request is sent when team 1 is empty or null, or when the body is not a BookTurn.
        List<int> heroes = HeroManager.instance.GetTeamHeroIDs(1);
        if (heroes != null && heroes.Count > 0 && _turn != null)
        {
            // The listener is registered before Send so that a fast reply is not missed.
            ProtocolManager.AddListener<PtAction<Enter_copy_dataDown>>(12902, _OnEnterTurnComplete);
            ProtocolManager.Send(12902, new Enter_copy_dataUp()
            {
                turn_id = _turn.id,
                type = (byte)_turn.type,
                heroes = heroes.ToArray()
            });
        }
        else
        {
            Log.Debug("Error: Enter copy error!");
        }
    }

    private void _OnEnterTurnComplete(int errCode, Enter_copy_dataDown down = null)
    {
        // The handler unsubscribes first, so each request is handled once.
        ProtocolManager.RemoveListener<PtAction<Enter_copy_dataDown>>(12902, _OnEnterTurnComplete);
        if (errCode == 0)
        {
            MutualDotaData dotaData = new MutualDotaData();
            dotaData.isSimulation = false;
            dotaData.type = _turn.type;
            dotaData.id = _turn.id;
            dotaData.isAuto = false;
            dotaData.bgs = _turn.turn.bgs;
            dotaData.musics = _turn.turn.musics;
            dotaData.dotaMyData = HeroManager.instance.GetTeamHeroData(1);
            dotaData.dotaOppData = new List<List<HeroData>>();
            // Each order becomes one opponent wave. Every hero is a template clone carrying its
            // dynamic data, and each equip's dynamic data goes into the slot given by
            // positionIndex.
            _turn.turn.orders.ForEach(o =>
                {
                    dotaData.dotaOppData.Add(o.ConvertAll<HeroData>(h =>
                        {
                            HeroData heroData = HeroManager.instance.GetHeroDataClone(h.tplID);
                            heroData.dynamicData = h;
                            h.BuildEquipDynamicData(heroData).ForEach(e =>
                                {
                                    heroData.equips[e.positionIndex].dynamicData = e;
                                });
                            return heroData;
                        }));
                });
            dotaData.rewards = new List<MutualDotaData.DotaReward>();
            // Rewards are split into single units. For example, a reward of count 3 adds three
            // DotaReward entries, each with count 1.
            for (int i = 0; i < down.rewards.Length; ++i)
            {
                Enter_copy_data_Reward reward = down.rewards[i];
                for (int n = 0; n < reward.count; ++n)
                {
                    dotaData.rewards.Add(new MutualDotaData.DotaReward()
                    {
                        type = reward.type,
                        item_id = reward.item_id,
                        count = 1
                    });
                }
            }
            dotaData.factor = down.factor;

            // DotaModule is added only after the flight heroes finish loading.
            VersionHelper.instance.LoadFlightHero(dotaData, () => {
                ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), dotaData);
            });
        }
        else
        {
            // The alert text has the numeric errCode appended.
            SendNotification("SHOW_ALERT", "进入副本失败：" + errCode);
        }
        _turn = null;
    }
}
