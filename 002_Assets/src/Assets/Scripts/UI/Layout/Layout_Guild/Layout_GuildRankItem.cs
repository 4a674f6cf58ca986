/*
 * Guild rank row with rank, name, wins, power and server labels, a background, a top-three rank
 * sprite and a self colour.
 */
using UnityEngine;

public class Layout_GuildRankItem : MonoBehaviour
{
    public UILabel rankIndex;
    public UILabel guildName;
    public UILabel winNums;
    public UILabel power;
    public UILabel serverName;
    public UISprite backGround;
    public UISprite top3RankSprite;
	public Color selfColor;
}
