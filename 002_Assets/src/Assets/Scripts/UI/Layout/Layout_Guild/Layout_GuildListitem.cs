/*
 * Guild list row with labels for fullness, name, id, members and power, plus a button and its
 * label.
 */
using UnityEngine;

public class Layout_GuildListitem : MonoBehaviour
{
    public UILabel guildFullLabel;
    public UILabel guildName;
    public UILabel guildIdLabel;
    public UILabel guildMember;
    public UIButton btn;
    public UILabel btnLabel;
    public UILabel power;
}
