/*
 * Starts an expedition battle: it sends the chosen hero ids on protocol 26004, then turns the
 * server's reply into a MutualDotaData and opens DotaModule with it. Execute keeps the team in
 * _myTeam and registers _OnEnterFightComplete before sending, so the reply handler can read the
 * same list. The handler unregisters itself when the reply arrives and clears _myTeam whatever the
 * error code.
 */
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

public class EnterExpeditionFightCmd : SimpleCommand {

    private List<int> _myTeam;

    public override void Execute(INotification notification) {
        // Body must be a List<int> of hero pet ids; a body of any other type becomes null and goes
        // to the error log below.
        _myTeam = notification.Body as List<int>;

        if (_myTeam != null && _myTeam.Count > 0) {
            // The listener is registered before Send so the reply already has a handler waiting.
            ProtocolManager.AddListener<PtAction<Expedition_FightDown>>(26004, _OnEnterFightComplete);
            ProtocolManager.Send(26004, new Expedition_FightUp() {
                fightHeroList = _myTeam.ToArray()
            });
        }
        else {
            Log.Debug("Error: Enter expedition error!");
        }
    }

    private void _OnEnterFightComplete(int errCode, Expedition_FightDown down = null) {
        // Removed first so each send is handled once; a later 26004 reply will not reach this
        // command.
        ProtocolManager.RemoveListener<PtAction<Expedition_FightDown>>(26004, _OnEnterFightComplete);
           
        if(errCode == 0) {
            Facade.SendNotification("HIDE_EXPEDITION_PANEL");
            Facade.SendNotification("HIDE_EXPEDITION_OTHER_TEAMDATA_PANEL");

            MutualDotaData data = new MutualDotaData();
            data.isSimulation = false;
            data.type = DotaType.Expedition;
            data.id = 0;
            data.bgs = new string[0];
            data.isAuto = false;
            // Each own hero takes its hp and mp from usedHeroData, keyed by template id, when the
            // proxy has recorded them; otherwise it gets a default OtherDotaData.
            data.dotaMyData = _myTeam.ConvertAll((int id) => {
                return HeroManager.instance.GetHeroByPetid(id);
            });
            for(int i = 0; i < data.dotaMyData.Count; i++) {
                if(HeroManager.instance.usedHeroData.ContainsKey(data.dotaMyData[i].tplID)) {
                    data.dotaMyData[i].dynamicData.other = new HeroDynamicData.OtherDotaData() {
                        hp = HeroManager.instance.usedHeroData[data.dotaMyData[i].tplID].heroHp,
                        mp = HeroManager.instance.usedHeroData[data.dotaMyData[i].tplID].heroMp
                    };
                }
                else {
                    data.dotaMyData[i].dynamicData.other = new HeroDynamicData.OtherDotaData();
                }
            }
            
            // One inner list holds every opponent hero.
            data.dotaOppData = new List<List<HeroData>>();
            data.dotaOppData.Add(new List<HeroData>());
            foreach(Opp_heroes hero in down.opp_heroes) {
                HeroData heroData = HeroManager.instance.GetHeroDataClone(hero.hero_id);
                heroData.dynamicData = new HeroDynamicData() {
                    ownerID = hero.hero_player_id,
                    tplID = hero.hero_id, 
                    grade = hero.hero_grade, 
                    star = hero.hero_star,
                    level = hero.hero_lv,
                    other = new HeroDynamicData.OtherDotaData() {
                        hp = hero.hero_hp,
                        maxHp = hero.hero_max_hp,
                        mp = hero.hero_mp
                    }
                };
                int j = 0;
                for(j = 0; j < hero.hero_skills.Length; j++) {
                    // Skill and equip positions are 1-based, so position 1 writes index 0.
                    heroData.dynamicData.skillLvs[hero.hero_skills[j].hero_skill_pos - 1] = hero.hero_skills[j].hero_skill_id;
                }
                // At most six equips are applied: with 8 in the reply, only the first 6 are read.
                // Equip dynamic data is rebuilt after each one and copied into heroData.equips by
                // positionIndex.
                for(j = 0; j < Mathf.Min(hero.hero_equips.Length, 6); j++) {
                    heroData.dynamicData.equipGrades[hero.hero_equips[j].hero_equip_pos - 1] = hero.hero_equips[j].hero_equip_id;
                    heroData.dynamicData.equipEnchs[hero.hero_equips[j].hero_equip_pos - 1] = hero.hero_equips[j].hero_ench_exp;
                    heroData.dynamicData.BuildEquipDynamicData(heroData).ForEach((EquipDynamicData de) => { heroData.equips[de.positionIndex].dynamicData = de; });
                }
                data.dotaOppData[0].Add(heroData);
            }

            data.rewards = new List<MutualDotaData.DotaReward>();
            foreach(Expedition_reward r in down.expedition_reward) {
                data.rewards.Add(new MutualDotaData.DotaReward() { type = r.type, item_id = r.item_id, count = r.count });
            }
            data.factor = down.factor;

            // DotaModule is added only in the callback, after LoadFlightHero has finished with
            // data.
            VersionHelper.instance.LoadFlightHero(data, () => {
                ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
            });
        }
        _myTeam = null;
    }
}
