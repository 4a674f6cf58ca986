/*
 * Starts a copy battle. It sends the chosen turn and the player's team 1 to the server. When the
 * reply arrives, it builds the MutualDotaData battle setup and opens the battle module. Execute
 * stores the turn in _turn and registers a listener before sending. _OnEnterTurnComplete removes
 * that listener, reads _turn and clears it. A second Execute before the reply would replace _turn,
 * and the fight would then be built from the later turn.
 */
using System.Collections.Generic;
using Basic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class EnterCopyFightCmd : SimpleCommand
{

    public override void Execute(INotification notification)
    {
        _turn = notification.Body as Config.BookTurn;
        List<int> heroIds = HeroManager.instance.GetTeamHeroIDs(1);
        // When team 1 has no heroes or the body is not a BookTurn, only a log line is written, so
        // no request goes out and no listener is left registered.
        if (null == heroIds || 0 >= heroIds.Count || null == _turn)
        {
            Log.Debug("Error: Enter copy error!" + _turn);
            return;
        }

        ProtocolManager.AddListener<PtAction<Enter_copy_dataDown>>(12902, _OnEnterTurnComplete);
        ProtocolManager.Send(12902, new Enter_copy_dataUp()
        {
            turn_id = _turn.id,
            type = (byte)_turn.type,
            heroes = heroIds.ToArray()
        });
    }

    private void _OnEnterTurnComplete(int errCode, Enter_copy_dataDown down = null)
    {
        // The listener is removed first, on success or error, so it handles exactly one reply per
        // request.
        ProtocolManager.RemoveListener<PtAction<Enter_copy_dataDown>>(12902, _OnEnterTurnComplete);

        if (errCode == 0)
        {
            MutualDotaData mData = new MutualDotaData();
            mData.isSimulation = false;
            mData.type = _turn.type;
            mData.id = _turn.id;
            mData.isAuto = false;

            mData.bgs = _turn.turn.bgs;
            mData.musics = _turn.turn.musics;

            mData.dotaMyData = HeroManager.instance.GetTeamHeroData(1);
            // Each own hero i takes its starting energy from order0Energy[i], so order0Energy
            // needs at least as many entries as team 1 has heroes.
            for (int i = 0; i < mData.dotaMyData.Count; i++)
            {
                mData.dotaMyData[i].dynamicData.changeProperty = new HeroDynamicData.ChangeDotaData()
                {
                    energy = _turn.turn.order0Energy[i]
                };
            }

            mData.orderEnergy = new List<List<int>>();
            mData.orderEnergy.Add(new List<int>(_turn.turn.order0Energy));
            mData.orderEnergy.Add(new List<int>(_turn.turn.order1Energy));
            mData.orderEnergy.Add(new List<int>(_turn.turn.order2Energy));

            mData.dotaOppData = new List<List<HeroData>>();
            // Each entry of orders becomes one enemy wave. Every enemy is a fresh clone of its
            // template with the turn's bonus stats added at its gradeIndex. Its dynamic data is
            // attached, and equipment data is placed by positionIndex.
            _turn.turn.orders.ForEach(o =>
                mData.dotaOppData.Add(o.ConvertAll<HeroData>(h =>
                    {
                        HeroData hero = HeroManager.instance.GetHeroDataClone(h.tplID);
                        hero.baseAttack[h.gradeIndex] += h.addData.addAttack;
                        hero.baseDefense[h.gradeIndex] += h.addData.addDefense;
                        hero.baseAntiMagic[h.gradeIndex] += h.addData.addAntiMagic;
                        hero.baseAttackSpeed[h.gradeIndex] += h.addData.addAttackSpeed;
                        hero.baseMagic[h.gradeIndex] += h.addData.addMagic;
                        hero.baseMaxHealth[h.gradeIndex] += h.addData.addMaxHealth;
                        hero.dynamicData = h;
                        h.BuildEquipDynamicData(hero).ForEach(e =>
                        {
                            hero.equips[e.positionIndex].dynamicData = e;
                        });
                        return hero;
                    }))
                );

            //reward
            mData.rewards = new List<MutualDotaData.DotaReward>();
            foreach (Enter_copy_data_Reward r in down.rewards)
            {
                // Type 3 rewards are split into single entries: one with count 3 becomes three
                // entries of count 1. Other types stay as one entry with their full count.
                if (r.type == 3)
                {
                    for (int i = 0; i < r.count; i++)
                    {
                        mData.rewards.Add(new MutualDotaData.DotaReward()
                        {
                            type = r.type,
                            item_id = r.item_id,
                            count = 1
                        });
                    }
                }
                else
                    mData.rewards.Add(new MutualDotaData.DotaReward()
                    {
                        type = r.type,
                        item_id = r.item_id,
                        count = r.count
                    });
            }
            mData.factor = down.factor;

            // The battle module is added only once LoadFlightHero calls back with the prepared
            // data.
            VersionHelper.instance.LoadFlightHero(mData, delegate
            {
                ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), mData);
            });
        }

        // This is cleared on failure too, so no later reply can reuse this turn.
        _turn = null;
    }

    private Config.BookTurn _turn;

}
