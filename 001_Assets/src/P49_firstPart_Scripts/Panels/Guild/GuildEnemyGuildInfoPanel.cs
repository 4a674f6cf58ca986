/*
 * Read-only popup for another guild's details. UpdateContent copies one GuildEnemyGuildInfo into
 * seven labels reached through a lazily cached layout component, and a click on the panel's Mask
 * closes it. _Init adds the Mask handler after the base setup, and _Dispose removes that same
 * handler.
 */
using UnityEngine;

public class GuildEnemyGuildInfoPanel : Panel 
{
    private Layout_GuildEnemyGuildInfoPanel _mLayout;

    public GuildEnemyGuildInfoPanel() 
    {
    }

    /// <summary>
    /// Looks up the layout component on first use and reuses it afterward; every label property
    /// goes through here.
    /// </summary>
    private Layout_GuildEnemyGuildInfoPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GuildEnemyGuildInfoPanel>();
            }

            return _mLayout;
        }
    }

    public UILabel guildIdLabel
    {
        get
        {
            return _layout.guildIdLabel;
        }
    }

    public UILabel guildNameLabel
    {
        get
        {
            return _layout.guildNameLabel;
        }
    }

    public UILabel guildOwnerNameLabel
    {
        get
        {
            return _layout.guildOwnerNameLabel;
        }
    }

    public UILabel guildMemberNumLabel
    {
        get
        {
            return _layout.guildMemberNumLabel;
        }
    }

    public UILabel guildPowerLabel
    {
        get
        {
            return _layout.guildPowerLabel;
        }
    }

    public UILabel guildRankLabel
    {
        get
        {
            return _layout.guildRankLabel;
        }
    }

    public UILabel guildRateLabel
    {
        get
        {
            return _layout.guildRateLabel;
        }
    }

    /// <summary>
    /// Numeric fields are written with default ToString formatting, so a guildPower of 12000 shows
    /// as 12000; info is dereferenced directly, so it must be non-null.
    /// </summary>
    public void UpdateContent(GuildEnemyGuildInfo info)
    {
        guildIdLabel.text = info.guildId.ToString();
        guildNameLabel.text = info.guildName;
        guildOwnerNameLabel.text = info.guildOwnerName;
        guildMemberNumLabel.text = info.guildMemberNum.ToString();
        guildPowerLabel.text = info.guildPower.ToString();
        guildRankLabel.text = info.guildRank.ToString();
        guildRateLabel.text = info.guildRate.ToString();
    }

    protected override void _Init()
    {
        base._Init();
        _AddButtonEvents();
    }
    
    protected override void _Dispose()
    {
        base._Dispose();
        _RemoveButtonEvents();
    }

    private void _OnClickMask(UnityEngine.GameObject go)
    {
        Audio.PlayClickClose();
        ToClosePanel();
    }

    /// <summary>
    /// Subscribes _OnClickMask on the Mask listener; _RemoveButtonEvents undoes exactly this
    /// subscription.
    /// </summary>
    private void _AddButtonEvents()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
    }

    private void _RemoveButtonEvents()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
    }
}
