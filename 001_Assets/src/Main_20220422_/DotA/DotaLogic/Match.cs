/*
 * Actions pushed by PushAction wait in _unExcuted and run at the next _OnUpdate. Both actions and
 * effects are appended to _records, which GetMatchData packs into the match data. In a replay,
 * _Awake splits the stored records: target confirmations go to one queue per hero, read by
 * PopConfirmTargets, and the rest feed _PlayRecords. A QTE pauses every hero in PushQteAction;
 * after PushQteMatchQteClickFinish, _OnUpdate resumes them once the proxy reports the panel done.
 * Each update goes in a fixed order: QTE buttons, resume, actions or replay, then judging.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;

// The match's root component. It runs the actions that the heroes push, one frame later and in order,
// applies the effects, records both (and every confirmed target) for replays and plays a replay back,
// drives the QTE, and judges the field each frame: no living enemy ends the wave (or wins the game after
// the last wave), no living hero of mine loses it.
public class Match : MatchBehavior
{
    // A stat change for one side (owner 1: the attacker, 2: the defender, 0: both), from the server.
    public class Property
    {
        public byte owner;
        public int type;
        public int value;
    }

    /// <summary>
    /// An action queued with its targets and random index until the next update.
    /// </summary>
    private class PendingAction
    {
        public HeroAction action;
        public List<Hero> targets;
        public int randomIndex;
    }

    public List<Property> properties = new List<Property>();
    public bool isQtePause;
    public bool isOnQte;

    /// <summary>
    /// Filled by PushAction; copied and emptied at each live update.
    /// </summary>
    private List<PendingAction> _unExcuted = new List<PendingAction>();
    /// <summary>
    /// Grows for the whole match and is never cleared here.
    /// </summary>
    private List<MatchData.Record> _records = new List<MatchData.Record>();
    /// <summary>
    /// Null unless replaying. When set, _OnUpdate plays records back in place of queued actions.
    /// </summary>
    private Queue<MatchData.Record> _replay;
    /// <summary>
    /// Filled only in a replay. Each hero id maps to its confirmation records, in recorded order.
    /// </summary>
    private Dictionary<short, Queue<MatchData.Record>> _confirmed = new Dictionary<short, Queue<MatchData.Record>>();
    private List<Hero> _qteTargets;
    private Hero _qteHero;
    private QteEffect _qteEffect;
    private bool _isWaitingQteFinish;
    private List<Vector3> _qteButtons = new List<Vector3>();
    private DotaProxy _proxy;

    public bool ExistUnExcuteAction
    {
        get { return _unExcuted.Count > 0; }
    }

    protected override void _Awake()
    {
        _proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        if (_proxy != null && _proxy.isReplay && _proxy.data.replayData != null && _proxy.data.replayData.records != null)
        {
            _replay = new Queue<MatchData.Record>();
            foreach (MatchData.Record r in _proxy.data.replayData.records)
            {
                // Example: records A (action, hero 5), C (confirm, hero 5) and B (effects, hero 7)
                // give a replay queue of A, B and a queue of C for hero 5.
                if (r.kind == MatchData.Record.CONFIRM_TARGETS)
                {
                    if (!_confirmed.ContainsKey(r.heroID))
                    {
                        _confirmed[r.heroID] = new Queue<MatchData.Record>();
                    }
                    _confirmed[r.heroID].Enqueue(r);
                }
                else
                {
                    _replay.Enqueue(r);
                }
            }
        }
    }

    protected override void _OnUpdate()
    {
        _tick++;
        // Walks a copy because the loop removes from the list; each position is sent once.
        foreach (Vector3 position in _qteButtons.ToArray())
        {
            _qteButtons.Remove(position);
            Facade.Instance.SendNotification("SET_QTE_BUTTON_POSITION", position);
        }
        // The proxy flag is reset here so the next QTE waits for its own finish.
        if (_isWaitingQteFinish && _proxy.isQteFinish)
        {
            _isWaitingQteFinish = false;
            _proxy.isQteFinish = false;
            Hero.PauseAllHero(false);
        }
        if (_replay != null)
        {
            _PlayRecords();
        }
        else
        {
            // Copying and then clearing lets any action pushed while these run wait for the next
            // update, so the loop never walks a list that is growing.
            List<PendingAction> actions = new List<PendingAction>(_unExcuted);
            _unExcuted.Clear();
            foreach (PendingAction a in actions)
            {
                // An action whose skill or hero died since it was queued is dropped unrecorded, so
                // replays never contain it.
                if (a.action.isAlive && a.action.mHero != null && a.action.mHero.state != HeroState.Die)
                {
                    // Recording before Do places this record ahead of any effects or confirmations
                    // that Do pushes.
                    _Record(MatchData.Record.ACTION, a.action, a.targets, 0, a.randomIndex);
                    // Set before Do so the hero draws from the same random position as replay does
                    // when it sets it from the record.
                    a.action.mHero.randomIndex = a.randomIndex;
                    a.action.Do(a.targets);
                }
            }
        }
        _Judge();
    }

    private void _Judge()
    {
        // No judging without a proxy, after the game is over, or while a wave end is pending.
        if (_proxy == null || _proxy.isGameOver || _proxy.isCurrentOrderOver)
        {
            return;
        }
        bool isMyAlive = Hero.allHeros.Exists(h => h.isRealMine && _IsAlive(h));
        bool isOppAlive = Hero.allHeros.Exists(h => !h.isRealMine && _IsAlive(h));
        // My side is checked first, so if both sides are dead in the same frame, the match is
        // lost.
        if (!isMyAlive)
        {
            _proxy.GameOver(false);
        }
        else if (!isOppAlive)
        {
            // The order is zero-based. With orderCount 3, orders 0 and 1 end the wave and order 2
            // wins.
            if (_proxy.order < _proxy.orderCount - 1)
            {
                _proxy.CurrentOrderOver();
            }
            else
            {
                _proxy.GameOver(true);
            }
        }
    }

    // A hero in its funeral may still come back.
    private static bool _IsAlive(Hero hero)
    {
        return hero.state != HeroState.Die || hero.isFuneraling;
    }

    public void PushAction(HeroAction action, List<Hero> targets, int randomIndex)
    {
        _unExcuted.Add(new PendingAction() { action = action, targets = targets, randomIndex = randomIndex });
    }

    public void PushEffects(HeroAction action, List<Hero> targets, int magnify, int randomIndex)
    {
        _Record(MatchData.Record.EFFECTS, action, targets, magnify, randomIndex);
        action.mHero.randomIndex = randomIndex;
        action.ApplyEffect(targets, magnify);
    }

    public void PushConfirmTarget(Hero hero, Hero target)
    {
        PushConfirmTargets(hero, new List<Hero>() { target });
    }

    public void PushConfirmTargets(Hero hero, List<Hero> targets)
    {
        // Records only; nothing is applied. In a replay these come back through PopConfirmTargets.
        _records.Add(new MatchData.Record()
        {
            frame = MatchManager.instance.frame,
            kind = MatchData.Record.CONFIRM_TARGETS,
            heroID = hero.dynamicData.id,
            targetIDs = _IDs(targets),
        });
    }

    public Hero PopConfirmTarget(Hero hero)
    {
        List<Hero> targets = PopConfirmTargets(hero);
        // Null when no recorded confirmation remains.
        return targets.Count > 0 ? targets[0] : null;
    }

    public List<Hero> PopConfirmTargets(Hero hero)
    {
        Queue<MatchData.Record> queue;
        // Each call takes one record, in the order pushed; once they run out, the result is an
        // empty list.
        if (_confirmed.TryGetValue(hero.dynamicData.id, out queue) && queue.Count > 0)
        {
            return _Heroes(queue.Dequeue().targetIDs);
        }
        return new List<Hero>();
    }

    private void _Record(byte kind, HeroAction action, List<Hero> targets, int magnify, int randomIndex)
    {
        // An action not in its hero's list gives IndexOf -1, stored as 255; replay skips it as out
        // of range.
        _records.Add(new MatchData.Record()
        {
            frame = MatchManager.instance.frame,
            kind = kind,
            heroID = action.mHero.dynamicData.id,
            actionIndex = (byte)action.mHero.actions.IndexOf(action),
            targetIDs = _IDs(targets),
            magnify = magnify,
            randomIndex = randomIndex,
        });
    }

    // Replays the recorded actions and effects of the frames reached.
    private void _PlayRecords()
    {
        // Plays every record up to the current frame, so records of frames already passed still
        // run, in order.
        while (_replay.Count > 0 && _replay.Peek().frame <= MatchManager.instance.frame)
        {
            MatchData.Record r = _replay.Dequeue();
            Hero hero = Hero.allHeros.Find(h => h.dynamicData.id == r.heroID);
            // Records for heroes not on the field, or with an out-of-range action index, are
            // skipped.
            if (hero == null || r.actionIndex >= hero.actions.Count)
            {
                continue;
            }
            HeroAction action = hero.actions[r.actionIndex];
            hero.randomIndex = r.randomIndex;
            if (r.kind == MatchData.Record.ACTION)
            {
                action.Do(_Heroes(r.targetIDs));
            }
            else
            {
                action.ApplyEffect(_Heroes(r.targetIDs), r.magnify);
            }
        }
    }

    private static short[] _IDs(List<Hero> heroes)
    {
        // Null heroes are dropped.
        return heroes.FindAll(h => h != null).ConvertAll(h => h.dynamicData.id).ToArray();
    }

    private static List<Hero> _Heroes(short[] ids)
    {
        List<Hero> heroes = new List<Hero>();
        if (ids != null)
        {
            foreach (short id in ids)
            {
                // Unknown ids are dropped, so the list can be shorter than the ids.
                Hero hero = Hero.allHeros.Find(h => h.dynamicData.id == id);
                if (hero != null)
                {
                    heroes.Add(hero);
                }
            }
        }
        return heroes;
    }

    public MatchData GetMatchData()
    {
        MutualDotaData data = _proxy.data;
        MatchData match = new MatchData();
        match.type = (byte)_proxy.type;
        match.atkerID = PlayerManager.me.playerId;
        match.isAtkerWin = _proxy.isWin;
        match.atkerName = data.playerName1;
        match.atkerLevel = data.playerlevel1;
        match.atkerIcon = data.playerIcon1;
        match.dfserName = data.playerName2;
        match.dfserLevel = data.playerlevel2;
        match.dfserIcon = data.playerIcon2;
        match.random = _proxy.randoms;
        match.bgs = data.bgs;
        // The attacker side is my heroes; the defender side is the current wave's opponents.
        match.dotaAtkData = _proxy.myHeroes.ConvertAll(h => h.dynamicData).ToArray();
        match.dotaDfsData = _proxy.currentOppHeroes.ConvertAll(h => h.dynamicData).ToArray();
        List<MatchData.HeroOther> other = new List<MatchData.HeroOther>();
        List<HeroData> heroes = new List<HeroData>(_proxy.myHeroes);
        heroes.AddRange(_proxy.currentOppHeroes);
        foreach (HeroData h in heroes)
        {
            HeroDynamicData.OtherDotaData o = h.dynamicData.other;
            // Only heroes with other data and positive hp get an entry.
            if (o != null && o.hp > 0)
            {
                other.Add(new MatchData.HeroOther() { id = h.dynamicData.id, hp = o.hp, maxHp = o.maxHp, mp = o.mp });
            }
        }
        match.other = other.ToArray();
        match.records = _records.ToArray();
        return match;
    }

    // My super opened a QTE: the field stops and the QTE panel shows.
    public void PushQteAction(Hero hero, List<Hero> targets, int randomIndex, int qteId)
    {
        _qteHero = hero;
        _qteTargets = targets;
        // A missing table or unknown id still builds a QteEffect, with a null effect name.
        QteTplItem qte = System.Array.Find(TPLManager.instance.qteTplItems ?? new QteTplItem[0], q => q.id == qteId);
        _qteEffect = new QteEffect(qte == null ? null : qte.str_fx_qte);
        // The heroes stay paused until _OnUpdate sees the QTE finished.
        Hero.PauseAllHero(true);
        Facade.Instance.SendNotification("SHOW_QTE_PANEL");
    }

    // The QTE button shows at the next tick, as any pushed action (the panel that pushes it is still opening).
    public void PushQteMatchQteBtnAppearAction(Vector3 position)
    {
        // Drained and sent at the next _OnUpdate.
        _qteButtons.Add(position);
    }

    // The QTE is over: on success its hurt hits the enemies; the field goes on when the panel is done.
    public void PushQteMatchQteClickFinish(bool isSuccess)
    {
        if (isSuccess && _qteTargets != null)
        {
            foreach (Hero target in _qteTargets)
            {
                if (target.isAlive && target.state != HeroState.Die)
                {
                    // Boss targets take qteSuperHurt and others qteHurt. The amount returned is
                    // floated as a negative health delta, except in quick mode.
                    int hurt = _qteEffect.Apply(_qteHero, target, target.isBoss ? _proxy.qteSuperHurt : _proxy.qteHurt);
                    if (!MatchManager.instance.isQuickly)
                    {
                        MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.HealthDelta, -hurt, false));
                    }
                }
            }
        }
        // Cleared so a second finish call hits nobody.
        _qteTargets = null;
        _isWaitingQteFinish = true;
        Facade.Instance.SendNotification("QTE_BUTTION_CLICK_FINISH", isSuccess);
    }
}
