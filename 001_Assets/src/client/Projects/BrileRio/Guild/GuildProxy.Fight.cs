/*
 * Gives bodies to GuildProxy's two partial fight methods. One turns a Guild_FightDown into a
 * MutualDotaData for an automatic guild battle and opens DotaModule with it. The other hands a
 * video's bytes to DotaProxy to build replay data and opens DotaModule with that.
 */
using System.Collections.Generic;
using Basic.Managers;
using NetProtocol;

// GuildProxy's part that opens the guild battle or a fight's video (DotaModule).
public partial class GuildProxy
{
    // My teams round by round against the enemy's heroes of the same round.
    partial void _EnterFight(Guild_FightDown down)
    {
        MutualDotaData data = new MutualDotaData();
        data.type = DotaType.GuildDota;
        data.bgs = new string[0];
        data.isAuto = true;
        data.guildName1 = GuildManager.instance.GuildData != null ? GuildManager.instance.GuildData.guild_name : string.Empty;
        data.guildName2 = enemyGuildName;
        data.playerName1 = PlayerManager.me.playerName;
        data.playerName2 = fightingEnemyName;
        data.myDatas = new List<List<HeroData>>();
        data.oppDatas = new List<List<HeroData>>();
        // Adds one entry per round to both lists in the reply's order, so myDatas[i] and
        // oppDatas[i] are the two sides of the same round. My side of each round is read from the
        // team ids saved under that round's number.
        foreach (Guild_FightOppRound round in down.rounds)
        {
            data.myDatas.Add(HeroManager.instance.GetTeamIDsFromPlayerPrefs(6, round.round).ConvertAll(id => HeroManager.instance.GetHeroByPetid(id)));
            List<HeroData> opp = new List<HeroData>();
            foreach (Opp_heroes hero in round.opp_heroes)
            {
                HeroData heroData = HeroManager.instance.GetHeroDataClone(hero.hero_id);
                // The enemy's state comes from the reply rather than the template. Hp, max hp and
                // mp go into other, so an enemy can start the round already hurt.
                heroData.dynamicData = new HeroDynamicData()
                {
                    ownerID = hero.hero_player_id,
                    tplID = hero.hero_id,
                    grade = hero.hero_grade,
                    star = hero.hero_star,
                    level = hero.hero_lv,
                    other = new HeroDynamicData.OtherDotaData() { hp = hero.hero_hp, maxHp = hero.hero_max_hp, mp = hero.hero_mp }
                };
                opp.Add(heroData);
            }
            data.oppDatas.Add(opp);
        }
        // The first round's team opens the battle, or an empty list when the reply had no rounds;
        // the enemy side gets a copy of every round.
        data.dotaMyData = data.myDatas.Count > 0 ? data.myDatas[0] : new List<HeroData>();
        data.dotaOppData = new List<List<HeroData>>(data.oppDatas);
        data.rewards = new List<MutualDotaData.DotaReward>();
        // A null reward array counts as no rewards.
        foreach (Expedition_reward r in down.expedition_reward ?? new Expedition_reward[0])
        {
            data.rewards.Add(new MutualDotaData.DotaReward() { type = r.type, item_id = r.item_id, count = r.count });
        }
        data.factor = down.factor;
        ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
    }

    partial void _PlayVideo(byte[] video)
    {
        ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), DotaProxy.BuildReplayMutualDotaData(video, false));
    }
}
