/*
 * Builds and sends the guild fight report when the fight ends, then reacts to the server reply.
 * One report item is made for each slot of mutualDotaData.replayDatas, whether or not that slot
 * holds a replay. Only the non-null replays are serialized as the video, and process is sent as an
 * array. The reply handler stores the returned resource points and signals the end of the replay,
 * or, on error, tears the dota module down.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;

public class GuildFightDotaOverCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        DotaProxy dotaProxy = Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        MutualDotaData mutualDotaData = dotaProxy.data;
        List<MatchData> replayDatasCopy = mutualDotaData.replayDatas;
        GuildFightOverUp guildFightOverUp = new GuildFightOverUp();
        guildFightOverUp.items = new GuildFightOverItem[(int)replayDatasCopy.Count];

        //战报
        for (int i = 0; i < replayDatasCopy.Count; i++)
        {
            guildFightOverUp.items[i] = new GuildFightOverItem();
            guildFightOverUp.items[i].round = (byte)(i + 1); //从1开始
            // With a replay, the winning side's heroes are listed with HP, max HP and MP (cast to
            // short), and the losing side's with template id only; isAtkerWin decides whether
            // attacker or defender data counts as the winning side.
            if (replayDatasCopy[i] != null)
            {
                //胜负
                guildFightOverUp.items[i].fightResult = dotaProxy.BuildResult(replayDatasCopy[i].isAtkerWin ? (byte)1 : (byte)0);

                List<WinPlayerList> winList = new List<WinPlayerList>();
                List<LostPlayerList> lostList = new List<LostPlayerList>();
                //胜负队伍列表
                if (replayDatasCopy[i].isAtkerWin)
                {
                    for (int j = 0; j < replayDatasCopy[i].dotaAtkData.Length; j++)
                    {
                        HeroDynamicData hdd = replayDatasCopy[i].dotaAtkData[j];
                        winList.Add(new WinPlayerList() { heroTplId = hdd.tplID, heroMaxHp = hdd.other.maxHp, heroHp = hdd.other.hp, heroMp = (short)hdd.other.mp });
                    }
                    for (int j = 0; j < replayDatasCopy[i].dotaDfsData.Length; j++)
                    {
                        HeroDynamicData hdd = replayDatasCopy[i].dotaDfsData[j];
                        lostList.Add(new LostPlayerList() { heroTplId = hdd.tplID });
                    }
                }
                else
                {
                    for (int j = 0; j < replayDatasCopy[i].dotaDfsData.Length; j++)
                    {
                        HeroDynamicData hdd = replayDatasCopy[i].dotaDfsData[j];
                        winList.Add(new WinPlayerList() { heroTplId = hdd.tplID, heroMaxHp = hdd.other.maxHp, heroHp = hdd.other.hp, heroMp = (short)hdd.other.mp });
                    }
                    for (int j = 0; j < replayDatasCopy[i].dotaAtkData.Length; j++)
                    {
                        HeroDynamicData hdd = replayDatasCopy[i].dotaAtkData[j];
                        lostList.Add(new LostPlayerList() { heroTplId = hdd.tplID });
                    }
                }
                guildFightOverUp.items[i].winPlayerList = winList.ToArray();
                guildFightOverUp.items[i].lostPlayerList = lostList.ToArray();
            }
            else
            {
                //胜负
                guildFightOverUp.items[i].fightResult = dotaProxy.BuildResult(0);
                // Without a replay the round is reported with result 0 and an empty lost list, and
                // the win list comes from myDatas[i] if present, else oppDatas[i]. myDatas and
                // oppDatas therefore need at least as many slots as replayDatas, and heroes whose
                // other data is null are listed with template id only.
                List<WinPlayerList> winList = new List<WinPlayerList>();
                List<LostPlayerList> lostList = new List<LostPlayerList>();
                //胜负队伍列表
                if (mutualDotaData.myDatas[i] != null)
                {
                    for (int j = 0; j < mutualDotaData.myDatas[i].Count; j++)
                    {
                        HeroDynamicData hdd = mutualDotaData.myDatas[i][j].dynamicData;
                        if (hdd.other != null)
                        {
                            winList.Add(new WinPlayerList() { heroTplId = hdd.tplID, heroMaxHp = hdd.other.maxHp, heroHp = hdd.other.hp, heroMp = (short)hdd.other.mp });
                        }
                        else
                        {
                            winList.Add(new WinPlayerList() { heroTplId = hdd.tplID });
                        }
                    }

                }
                else if (mutualDotaData.oppDatas[i] != null)
                {
                    for (int j = 0; j < mutualDotaData.oppDatas[i].Count; j++)
                    {
                        HeroDynamicData hdd = mutualDotaData.oppDatas[i][j].dynamicData;
                        if (hdd.other != null)
                        {
                            winList.Add(new WinPlayerList() { heroTplId = hdd.tplID, heroMaxHp = hdd.other.maxHp, heroHp = hdd.other.hp, heroMp = (short)hdd.other.mp });
                        }
                        else
                        {
                            winList.Add(new WinPlayerList() { heroTplId = hdd.tplID });
                        }
                    }
                }

                guildFightOverUp.items[i].winPlayerList = winList.ToArray();
                guildFightOverUp.items[i].lostPlayerList = lostList.ToArray();
            }
        }

        //加载战报
        replayDatasCopy = replayDatasCopy.FindAll((it) => { return it != null; });

        // Null slots were dropped just above, so video positions no longer match round numbers:
        // slots [A, null, B] give items for rounds 1, 2 and 3 but a video of [A, B].
        guildFightOverUp.process = mutualDotaData.process.ToArray();
        guildFightOverUp.video = DotaProxy.SerializeDotaSaveData(replayDatasCopy.ToArray());

        // The listener is added before Send and removes itself on the first reply, so each
        // execution handles one response for this message id and handlers don't pile up.
        ProtocolManager.AddListener<PtAction<GuildFightOverDown>>(30032, _OnGuildFightOver);
        ProtocolManager.Send(30032, guildFightOverUp);
    }

    void _OnGuildFightOver(int errCode, GuildFightOverDown guildFightOverDown)
    {
        ProtocolManager.RemoveListener<PtAction<GuildFightOverDown>>(30032, _OnGuildFightOver);
        if (errCode == 0)
        {
            DotaProxy dotaProxy = Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
            // On success the returned resource points replace the stored points before the
            // replay-over notification goes out.
            dotaProxy.data.points = guildFightOverDown.resourcePoints;

            //加载完毕发送消息
            SendNotification("FIGHT_QUICK_MATCH_REPLAY_OVER");
        }
        else
        {
            // On any non-zero error code the UI is cleared, DotaModule is removed and touch input
            // is re-enabled instead.
            Log.Error("Err: GuildFightOver");
            SendNotification("DOTA_CLEAR_UI");
            ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
            UICamera.disableTouch = false;
        }
    }
}
