/*
 * Player rank row with rank, guild name, level and resource labels, a background object and
 * sprite, and a self colour.
 */
using UnityEngine;

public class Layout_GuildPlayerRankItem : MonoBehaviour
{
	public UILabel rankIndex;
	public UILabel guildName;
    public UILabel level;
    public UILabel res;
	public GameObject bg;
	public UISprite bgSprite;
	public Color selfColor;
}
