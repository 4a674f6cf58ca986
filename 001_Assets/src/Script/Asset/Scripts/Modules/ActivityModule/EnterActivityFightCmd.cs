/*
 * Takes a BookTurn from the notification body and reads the activity team's hero ids. It then
 * sends the start request with a listener waiting for the reply. On a successful reply it builds a
 * MutualDotaData from the turn, the team and the reply's rewards and factor, and opens DotaModule
 * with it. The turn and the ids wait in fields between Execute and the reply handler.
 */
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;

// Starts an activity copy's fight (27002) with the activity team, then enters the battle.
public class EnterActivityFightCmd : SimpleCommand
{
    private const int ACTIVITY_TEAM = 100;
    private Config.BookTurn _turn;
    private List<int> _heroIds;

    public override void Execute(INotification notification)
    {
        _turn = notification.Body as Config.BookTurn;
        if (_turn != null)
        {
            // the formation keeps the activity team under the copy's activity type
            _heroIds = HeroManager.instance.GetTeamHeroIDs(ACTIVITY_TEAM, (int)_turn.chapter.chapter.activityType);
        }
        // Returns before any listener is added when the body is not a BookTurn or the team is
        // empty, so no request goes out.
        if (_turn == null || _heroIds.Count == 0)
        {
            Log.Debug("Error: Enter activity copy error!");
            return;
        }
        ProtocolManager.AddListener<PtAction<Copy_active_fight_startDown>>(PackageType.COPY_ACTIVE_FIGHT_START, _OnStart);
        ProtocolManager.Send(PackageType.COPY_ACTIVE_FIGHT_START, new Copy_active_fight_startUp { copy_id = _turn.id, heros = _heroIds.ToArray() });
    }

    private void _OnStart(int errCode, Copy_active_fight_startDown down = null)
    {
        // The listener comes off first on every reply, errors included, so each Execute handles
        // exactly one reply.
        ProtocolManager.RemoveListener<PtAction<Copy_active_fight_startDown>>(PackageType.COPY_ACTIVE_FIGHT_START, _OnStart);
        if (errCode != 0)
        {
            return;
        }
        MutualDotaData data = new MutualDotaData();
        data.type = _turn.type;
        data.id = _turn.id;
        data.bgs = _turn.turn.bgs;
        data.musics = _turn.turn.musics;
        data.dotaMyData = _heroIds.ConvertAll(id => HeroManager.instance.GetHeroByPetid(id));
        // Each wave of the turn becomes a list of template clones. Each clone's dynamic data is
        // the turn's own entry, so the enemies carry the turn's data rather than the template's.
        data.dotaOppData = _turn.turn.orders.ConvertAll(o => o.ConvertAll(h =>
        {
            HeroData hero = HeroManager.instance.GetHeroDataClone(h.tplID);
            hero.dynamicData = h;
            return hero;
        }));
        data.rewards = new List<MutualDotaData.DotaReward>();
        foreach (Copy_active_fight_start_Reward r in down.rewards)
        {
            data.rewards.Add(new MutualDotaData.DotaReward { type = r.reward_type, item_id = r.reward_id, count = r.reward_num });
        }
        data.factor = down.factor;
        ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
    }
}
