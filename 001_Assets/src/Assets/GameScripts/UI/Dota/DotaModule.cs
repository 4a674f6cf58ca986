/*
 * Runs a battle session as a module. On start it registers the battle-end and in-fight commands,
 * takes the shared MutualDotaData and starts the first fight found, or removes itself when none is
 * left. Fight and Replay register a new DotaMediator and DotaProxy pair, replacing an existing one
 * in Fight's case. PrepareFight and PrepareReplay advance the shared roundIndex, so repeated calls
 * walk successive rounds. Disposal removes the commands, the mediator and the proxy, unloads
 * unused assets and restarts the background music.
 */
using UnityEngine;
using Basic.Managers;
using PureMVC.Interfaces;
using System.Collections.Generic;
using Basic.Managers.Helper;
using System;
using System.Linq;
using Basic;


public class DotaModule : BaseModule
{
    DotaProxy _dotaProxy;

    MutualDotaData _mutual;

    public DotaModule() : base(null)
    {
    }

    public override float prepareTime
    {
        get
        {
            return 0.8f;
        }
    }

    /// <summary>
    /// The module counts as loading for as long as a screen fade is running.
    /// </summary>
    public override bool isLoading
    {
        get
        {
            return AutoFade.Fading;
        }
    }

    /// <summary>
    /// When this is the current module, the Game scene is set as the one to load. Otherwise _scene
    /// keeps its prior value, and _LoadLevel loads only when that value is non-empty.
    /// </summary>
    protected override void _Init()
    {
        if (ModuleManager.instance.currentModule == this)
        {
            _scene = ResConfig.SceneName.Game.ToString();
            base._Init();
        }
        else
        {
            base._Init();
        }
    }

    protected override void _LoadLevel()
    {
        if (!string.IsNullOrEmpty(_scene))
        {
            AutoFade.LoadLevel(_scene, 1, 1, Color.black);
        }
    }

    protected override void _Start()
    {
        facade.RegisterCommand("COPY_DOTA_OVER", typeof(CopyDotaOverCmd));
        facade.RegisterCommand("EXPEDITION_DOTA_OVER", typeof(ExpeditionDotaOverCmd));
        facade.RegisterCommand("PVP_DOTA_OVER", typeof(PVPDotaOverCmd));
        facade.RegisterCommand("GUILD_DOTA_OVER", typeof(GuildFightDotaOverCmd));
        facade.RegisterCommand("ACTIVITY_DOTA_OVER", typeof(ActivityFightDotaOverCmd));
        facade.RegisterCommand("DOTA_SUPER_SKILL", typeof(SuperSkillCmd));
        facade.RegisterCommand("FIGHT_FRAME_DATA", typeof(FrameDataCmd));
        facade.RegisterCommand("FIGHT_DROP", typeof(SomeOneDieCmd));
        facade.RegisterCommand("DOTA_NEXT", typeof(NextOrderCmd));

        // The rest of the module assumes _data is a MutualDotaData; the cast yields null
        // otherwise.
        _mutual = _data as MutualDotaData;

        if (PrepareFight())
            Fight();
        else  // 守卫方没有人
            ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
    }

    internal bool PrepareFight()
    {
        // With no per-round lists, the teams were filled directly, so there is exactly one fight.
        if (_mutual.myDatas == null && _mutual.dotaMyData != null) // 主城、邮件的战斗
        {
            return true;
        }
        // Scans from roundIndex for the first round where both sides have data. Each skipped round
        // adds a null replay entry, so replayDatas keeps one slot per round. For example, from
        // index 0 with round 0 empty and round 1 filled, replayDatas gets [null], roundIndex ends
        // at 2 and round 1 is fought.
        if (_mutual.myDatas != null && _mutual.roundIndex < _mutual.myDatas.Count) // 据点的战斗
        {
            for (int i = _mutual.roundIndex; i < _mutual.myDatas.Count; i++)
            {
                _mutual.dotaMyData = _mutual.myDatas[i];
                _mutual.dotaOppData = new List<List<HeroData>>();
                _mutual.dotaOppData.Add(_mutual.oppDatas[i]);
                _mutual.roundIndex++;

                if (_mutual.dotaMyData != null && _mutual.dotaOppData[0] != null)
                {
                    return true;
                }
                else
                {
                    if (_mutual.replayDatas == null)
                        _mutual.replayDatas = new List<MatchData>();
                    _mutual.replayDatas.Add(null);
                }
            }
        }
        return false;
    }

    internal void Fight()
    {
        // An earlier fight's proxy is pre-removed and its mediator and proxy unregistered, so the
        // new pair is registered under the same names.
        if (_dotaProxy != null)
        {
            _dotaProxy.PreRemove();
            facade.RemoveMediator(DotaMediator.NAME);
            facade.RemoveProxy(DotaProxy.NAME);
        }
        facade.RegisterMediator(new DotaMediator());
        _dotaProxy = new DotaProxy(_mutual);
        facade.RegisterProxy(_dotaProxy);
    }

    /// <summary>
    /// When replayData is null, scanning restarts at round 0; otherwise it continues from
    /// roundIndex. Null entries for skipped rounds are passed over. The first real entry rebuilds
    /// both teams from cloned hero templates with their dynamic and equipment data, and sets the
    /// replay's random bytes.
    /// </summary>
    internal bool PrepareReplay()
    {
        if (_mutual.replayDatas != null)
        {
            if (_mutual.replayData == null)
            {
                _mutual.roundIndex = 0;
            }
            for (int i = _mutual.roundIndex; i < _mutual.replayDatas.Count; i++)
            {
                if (_mutual.roundIndex < _mutual.replayDatas.Count)
                {
                    _mutual.replayData = _mutual.replayDatas[i];
                    _mutual.roundIndex++;
                    if (_mutual.replayData != null)
                    {
                        _mutual.random = _mutual.replayData.random;
                        _mutual.dotaMyData = new List<HeroDynamicData>(_mutual.replayData.dotaAtkData).ConvertAll(d =>
                        {
                            HeroData hd = HeroManager.instance.GetHeroDataClone(d.tplID);
                            hd.dynamicData = d;
                            d.BuildEquipDynamicData(hd).ForEach(de => hd.equips[de.positionIndex].dynamicData = de);
                            d.ownerID = _mutual.replayData.atkerID;
                            return hd;
                        });

                        _mutual.dotaOppData = new List<List<HeroData>>();
                        _mutual.dotaOppData.Add(new List<HeroDynamicData>(_mutual.replayData.dotaDfsData).ConvertAll(d =>
                        {
                            HeroData hd = HeroManager.instance.GetHeroDataClone(d.tplID);
                            hd.dynamicData = d;
                            d.BuildEquipDynamicData(hd).ForEach(de => hd.equips[de.positionIndex].dynamicData = de);
                            return hd;
                        }));
                        return true;
                    }
                }
            }
        }
        return false;
    }

    internal void Replay()
    {
        // Unlike Fight, this assumes a proxy already exists from an earlier fight.
        _dotaProxy.PreRemove();
        facade.RemoveMediator(DotaMediator.NAME);
        facade.RemoveProxy(DotaProxy.NAME);
        facade.RegisterMediator(new DotaMediator());
        _dotaProxy = new DotaProxy(_mutual);
        facade.RegisterProxy(_dotaProxy);
    }

    /// <summary>
    /// Cleans up what _Start registered, unloads unused assets and restores the background music.
    /// </summary>
    protected override void _Dispose()
    {
        if (_dotaProxy != null)
            _dotaProxy.PreRemove();
        _dotaProxy = null;
        facade.RemoveCommand("COPY_DOTA_OVER");
        facade.RemoveCommand("EXPEDITION_DOTA_OVER");
        facade.RemoveCommand("PVP_DOTA_OVER");
        facade.RemoveCommand("GUILD_DOTA_OVER");
        facade.RemoveCommand("ACTIVITY_DOTA_OVER");
        facade.RemoveCommand("DOTA_SUPER_SKILL");
        facade.RemoveCommand("FIGHT_FRAME_DATA");
        facade.RemoveCommand("FIGHT_DROP");
        facade.RemoveCommand("DOTA_NEXT");
        facade.RemoveMediator(DotaMediator.NAME);
        facade.RemoveProxy(DotaProxy.NAME);

        Resources.UnloadUnusedAssets();

        Audio.PlayBGM();
    }

    /// <summary>
    /// Returns true when no DotaMediator is registered, so outside battle every tutorial counts as
    /// passed.
    /// </summary>
    public static bool IsToturialPassed(int turnId, AppearTime appearTime)
    {
        DotaMediator dm = facade.RetrieveMediator(DotaMediator.NAME) as DotaMediator;
        if (dm != null)
            return dm.IsToturialPassed(turnId, appearTime);
        return true;
    }
}
