/*
 * Starts a PVP battle. Execute reads the hero ids and the opponent id from the notification, keeps
 * the team in _myTeam and sends request 22002. The response handler removes its listener and, on
 * success, builds MutualDotaData from both teams. It loads the heroes before adding the
 * DotaModule. _myTeam links the two calls, so this command instance must stay alive until the
 * response arrives.
 */
using System.Collections.Generic;
using Basic.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Basic.Net.Protocol;

public class EnterPVPFightCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        Log.Debug("EnterPVPFightCmd");
        // Body is an object[] holding a List<int> of pet ids at 0 and a boxed long opponent id at
        // 1; a missing or empty team only logs.
        _myTeam = (notification.Body as object[])[0] as List<int>;
        if (_myTeam != null && _myTeam.Count > 0)
        {
            //进入PVP战斗请求
            ProtocolManager.AddListener<PtAction<Request_pvp_battleDown>>(PvpBattleProtocolId,
                _OnEnterFightComplete);
            ProtocolManager.Send(PvpBattleProtocolId,
                new Request_pvp_battleUp()
                {
                    opp_player_id = (long)(notification.Body as object[])[1],
                    fightHeroList = _myTeam.ToArray()
                });
        }
        else
        {
            Log.Debug("Error: Enter expedition error!");
        }
    }

    void _OnEnterFightComplete(int errCode, Request_pvp_battleDown request_pvp_battleDown)
    {
        // The listener is removed first, so each request is handled once.
        ProtocolManager.RemoveListener<PtAction<Request_pvp_battleDown>>(PvpBattleProtocolId,
            _OnEnterFightComplete);

        // On a nonzero error code nothing is built, but _myTeam is still cleared below.
        if (errCode == 0)
        {
            MutualDotaData nd = new MutualDotaData();
            nd.isSimulation = false;
            nd.type = DotaType.PVP;
            nd.id = 0;
            nd.bgs = new[] {"3005"};
            nd.dotaMyData = _myTeam.ConvertAll(id => HeroManager.instance.GetHeroByPetid(id));

            nd.playerName1 = request_pvp_battleDown.playerName1;
            nd.playerName2 = request_pvp_battleDown.playerName2;
            nd.playerIcon1 = request_pvp_battleDown.playerIcon1;
            nd.playerIcon2 = request_pvp_battleDown.playerIcon2;
            nd.playerlevel1 = request_pvp_battleDown.playerLevel1;
            nd.playerlevel2 = request_pvp_battleDown.playerLevel2;

            // The opponent data is a list of teams; PVP fills a single inner list.
            nd.dotaOppData = new List<List<HeroData>>();
            nd.dotaOppData.Add(new List<HeroData>());
            foreach (var heroMsg in request_pvp_battleDown.opp_heroes)
            {
                // Each opponent hero is a clone of its template with the server's level, grade and
                // star applied.
                HeroData hero = HeroManager.instance.GetHeroDataClone(heroMsg.hero_id);
                hero.dynamicData = new HeroDynamicData()
                {
                    ownerID = request_pvp_battleDown.opp_player_id,
                    tplID = heroMsg.hero_id,
                    grade = heroMsg.hero_grade,
                    star = heroMsg.hero_star,
                    level = heroMsg.hero_lv
                };

                for (int skillIndex = 0; skillIndex < heroMsg.hero_skills.Length; skillIndex++)
                {
                    // Skill positions are 1-based: position 1 is stored in skillLvs[0].
                    hero.dynamicData.skillLvs[heroMsg.hero_skills[skillIndex].hero_skill_pos - 1] =
                        heroMsg.hero_skills[skillIndex].hero_skill_id;
                }

                // Reads at most the first six equip entries. Only positions 1 to 6 are stored, at
                // index pos - 1, so position 3 fills slot 2; any other position is logged.
                for (int equipIndex = 0; equipIndex < Mathf.Min(heroMsg.hero_equips.Length, 6); equipIndex++)
                {
                    if (heroMsg.hero_equips[equipIndex].hero_equip_pos > 0 && heroMsg.hero_equips[equipIndex].hero_equip_pos <= 6)
                    {
                        hero.dynamicData.equipGrades[heroMsg.hero_equips[equipIndex].hero_equip_pos - 1] =
                            heroMsg.hero_equips[equipIndex].hero_equip_id;
				
                        hero.dynamicData.equipEnchs[heroMsg.hero_equips[equipIndex].hero_equip_pos - 1] = heroMsg.hero_equips[equipIndex].hero_ench_lv;
                        // After each stored equip, the equip dynamic data is rebuilt and assigned
                        // to hero.equips by positionIndex.
                        hero.dynamicData.BuildEquipDynamicData(hero).ForEach(de =>
                        {
                            hero.equips[de.positionIndex].dynamicData = de;
                        });
                    }
                    else
                    {
                        Log.Error("[EnterPVPFightCmd:_OnEnterFightComplete] equip pos error");
                    }
                }
                              
                nd.dotaOppData[0].Add(hero);
                
            }

            nd.rewards = new List<MutualDotaData.DotaReward>();
            // The only reward is the experience gain, tagged with ExpRewardType 2 and item id 12.
            nd.rewards.Add(new MutualDotaData.DotaReward() {count = request_pvp_battleDown.addExp, type = ExpRewardType, item_id = ExpId});
            nd.factor = request_pvp_battleDown.factor;

            // The fight module is added only after LoadFlightHero calls back.
            VersionHelper.instance.LoadFlightHero(nd, () =>
            {
                ModuleManager.instance.AddAdditionalModule(typeof (DotaModule), nd);
            });
        }

        _myTeam = null;
    }

    #region 探险相关

    private const int PvpBattleProtocolId = 22002;
    private const int ExpRewardType = 2;
    private const int ExpId = 12;
    private List<int> _myTeam;

    #endregion
}
