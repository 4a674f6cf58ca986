// The guild hall: my guild's name, id, members, record, president, power and rank.
public class GuildHallPanel : Panel
{
    private Layout_GuildHallPanel _mLayout;

    /// <summary>
    /// Fetches the layout component on first use and caches it in _mLayout, so later reads skip the
    /// lookup.
    /// </summary>
    private Layout_GuildHallPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GuildHallPanel>();
            }
            return _mLayout;
        }
    }

    public void UpdateContent()
    {
        NetProtocol.Get_guildDown guild = GuildManager.instance.GuildData;
        // Without guild data, the labels keep whatever they last showed.
        if (guild == null)
        {
            return;
        }
        _layout.guildName.text = guild.guild_name;
        _layout.guildId.text = guild.guild_id.ToString();
        _layout.guildMember.text = guild.member_count + "/" + GuildManager.GUILD_MEMBER_MAX_NUM;
        // Shows wins over games played; for example, 3 wins and 2 losses show 3/5.
        _layout.winning.text = guild.win + "/" + (guild.win + guild.lose);
        // Left empty when ChairmanData is absent.
        _layout.chairman.text = GuildManager.instance.ChairmanData != null ? GuildManager.instance.ChairmanData.player_name : string.Empty;
        _layout.fightingPower.text = guild.power.ToString();
        // A rank of 0 or below shows the localized guild_no text instead of a number.
        _layout.rankLabel.text = guild.rank > 0 ? guild.rank.ToString() : OTManager.Get("guild_no");
        _layout.editor.text = guild.notice;
    }

    // Hides the hall before it is closed with the main view.
    public void HideAll()
    {
        gameObject.SetActive(false);
    }
}
