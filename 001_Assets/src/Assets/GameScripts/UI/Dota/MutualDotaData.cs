/*
 * Holds the state shared by the battle module, mediator and proxy: names, icons and levels of both
 * sides, backgrounds, music, random bytes, both teams, rewards, and per-round team and replay
 * lists. DotaModule moves dotaMyData, dotaOppData and replayData forward round by round.
 */
using System.Collections.Generic;

public class MutualDotaData
{
    public bool isSimulation;

    public DotaType type;

    public int id;

    public bool isAuto;

    public string[] bgs;

    public string[] musics;//music1,music2

    public byte[] random;

    public string guildName1;

    public string guildName2;

    public string playerName1;

    public string playerName2;

    public short playerIcon1;//帮派守卫

    public short playerIcon2;

    public byte playerlevel1;

    public byte playerlevel2;

    public int maxTimeEach = 90;//英雄回合限时90秒

    public bool useMyPerspective = true;

    public bool isAttkerWin;

    public long dfserID;//-1守卫耗尽 >0玩家耗尽

    public List<HeroData> dotaMyData;

    public List<List<HeroData>> dotaOppData;

    public List<DotaReward> rewards;

    public List<List<int>> orderEnergy;

    public MatchData replayData;

    /// <summary>
    /// One cursor shared by PrepareFight and PrepareReplay; it points at the next round to use.
    /// </summary>
    public int roundIndex = 0;

    public List<List<HeroData>> myDatas;

    public List<List<HeroData>> oppDatas;

    /// <summary>
    /// Has one entry per round; rounds skipped for lack of a team hold null.
    /// </summary>
    public List<MatchData> replayDatas = null;

    public List<SpecialData> process;  // 工会战特殊回放临时解决

    public int points = 0; //如果为0没有加工会建设点实际加工会建设点为points/10

    public short factor = 0; // 如果为0没有加伙伴好感度实际加伙伴好感度为factor/10

    public class DotaReward
    {
        public byte type;

        public int item_id;

        public int count;
    }
}
