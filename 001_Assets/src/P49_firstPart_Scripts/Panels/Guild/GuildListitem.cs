/*
 * Shows one guild search result in a list and lets the player apply to it or cancel the
 * application. Setting data clears the clicked flag and redraws the name, id, member count and
 * power. A click sets IsClicked and sends JOIN_GUILD or CANEL_JOIN_GUILD through the facade,
 * chosen by whether GuildProxy lists the guild as applied. AfterJoinComplete and
 * AfterCancelJoinComplete clear the flag and set the button label to the new state.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;

// A guild of the guild list: its name, id, members and power, and the apply or cancel button.
public class GuildListitem : MonoBehaviour, IAsynPhalanxItem<Search_guildDown>
{
    private Layout_GuildListitem _mLayout;
    private Search_guildDown _data;
    private bool _isClicked;

    /// <summary>
    /// Looks the layout up on first use and caches it, so OnEnable can reach the button before any
    /// data is set.
    /// </summary>
    private Layout_GuildListitem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = Pool.GetComponent<Layout_GuildListitem>(gameObject);
            }
            return _mLayout;
        }
    }

    private GuildProxy _proxy
    {
        get { return Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy; }
    }

    public bool IsClicked
    {
        get { return _isClicked; }
    }

    public long guildId
    {
        get { return _data.guild_id; }
    }

    public Search_guildDown data
    {
        get { return _data; }
        set
        {
            _data = value;
            _isClicked = false;
            _UpdateContent();
        }
    }

    private void OnEnable()
    {
        // Added on enable and removed on disable, so an item switched off and on keeps one handler
        // instead of gaining another each time.
        Pool.GetComponent<UIEventListener>(_layout.btn).onClick += _OnClickBtn;
    }

    private void OnDisable()
    {
        Pool.GetComponent<UIEventListener>(_layout.btn).onClick -= _OnClickBtn;
    }

    private bool _isApplied
    {
        get { return _proxy.appliedGuildIds.Contains(_data.guild_id); }
    }

    private void _UpdateContent()
    {
        _layout.guildName.text = _data.guild_name;
        _layout.guildIdLabel.text = _data.guild_id.ToString();
        _layout.guildMember.text = _data.member_count + "/" + GuildManager.GUILD_MEMBER_MAX_NUM;
        _layout.power.text = _data.power.ToString();
        // With member_count at GUILD_MEMBER_MAX_NUM the full label shows and the button stays
        // visible only if the player already applied, so an applied player can still cancel; below
        // the maximum the button always shows.
        bool full = _data.member_count >= GuildManager.GUILD_MEMBER_MAX_NUM;
        _layout.guildFullLabel.gameObject.SetActive(full);
        _layout.btn.gameObject.SetActive(!full || _isApplied);
        _UpdateBtn(_isApplied);
    }

    private void _UpdateBtn(bool applied)
    {
        _layout.btnLabel.text = OTManager.Get(applied ? "guild_cancel_apply" : "guild_apply");
    }

    private void _OnClickBtn(GameObject go)
    {
        Audio.PlayClickOk();
        _isClicked = true;
        // The applied state is read from GuildProxy at click time rather than from the label, so
        // the note sent follows the proxy even when the label lags behind.
        Facade.Instance.SendNotification(_isApplied ? GuildNotes.CANEL_JOIN_GUILD : GuildNotes.JOIN_GUILD, _data.guild_id);
    }

    public void AfterJoinComplete()
    {
        _isClicked = false;
        _UpdateBtn(true);
    }

    public void AfterCancelJoinComplete()
    {
        _isClicked = false;
        _UpdateBtn(false);
    }
}
