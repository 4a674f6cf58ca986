/*
 * Plain component storing an opposing guild's id, name, owner, member count, power, rank and rate.
 */
using UnityEngine;

public class Layout_GuildEnemyGuildInfo : MonoBehaviour
{
    public long guildId;
    public string guildName;
    public string guildOwnerName;
    public int guildMemberNum;
    public int guildPower;
    public int guildRank;
    public int guildRate;
}
