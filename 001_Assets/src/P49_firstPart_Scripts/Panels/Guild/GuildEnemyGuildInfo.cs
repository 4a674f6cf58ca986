/*
 * Plain data holder for another guild's summary, which GuildEnemyGuildInfoPanel.UpdateContent
 * copies into its labels.
 */
using UnityEngine;

public class GuildEnemyGuildInfo
{
    public long     guildId;

    public string   guildName;

    public string   guildOwnerName;

    public int      guildMemberNum;
    
    public int      guildPower;
    
    public int      guildRank;
    
    public int      guildRate;
}
