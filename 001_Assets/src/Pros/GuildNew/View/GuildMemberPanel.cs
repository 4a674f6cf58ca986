/*
 * Lists the players who applied to join the guild and turns the panel's buttons into guild
 * notifications. Applier data arrives as a GuildManager event, is kept in _appliers and is drawn
 * as GuildMemberItem rows in applier mode; refuse-all reuses that same list. The apply-mode label
 * is read from GuildManager's guild data at init and on each apply-mode event. The mode button
 * only asks for the opposite mode. Listeners and handlers added in _Init are removed in _Dispose.
 */
using System.Collections.Generic;
using UnityEngine;
using NetProtocol;
using Basic.Managers;

// The appliers to my guild: take in or refuse each, refuse all, and the apply mode (auto or by hand).
public class GuildMemberPanel : Panel
{
    private Layout_GuildMemberPanel _mLayout;
    private List<object[]> _appliers = new List<object[]>();

    private Layout_GuildMemberPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GuildMemberPanel>();
            }
            return _mLayout;
        }
    }

    protected override void _Init()
    {
        EventManager.instance.AddEventListener(GuildManager.instance, GuildManager.GUILD_APPLIED_MEMEBER_DATA, _OnAppliers);
        EventManager.instance.AddEventListener(GuildManager.instance, GuildManager.GUILD_GET_APPLY_MODE_DOWN, _OnApplyMode);
        Pool.GetComponent<UIEventListener>(_layout.closeBtn).onClick += _OnClickClose;
        Pool.GetComponent<UIEventListener>(_layout.applyModeBtn).onClick += _OnClickApplyMode;
        Pool.GetComponent<UIEventListener>(_layout.refuseAllBtn).onClick += _OnClickRefuseAll;
        // Sets the label once from the current data before any apply-mode event arrives; params
        // lets it run without arguments.
        _OnApplyMode();
    }

    protected override void _Dispose()
    {
        EventManager.instance.RemoveEventListener(GuildManager.instance, GuildManager.GUILD_APPLIED_MEMEBER_DATA, _OnAppliers);
        EventManager.instance.RemoveEventListener(GuildManager.instance, GuildManager.GUILD_GET_APPLY_MODE_DOWN, _OnApplyMode);
        Pool.GetComponent<UIEventListener>(_layout.closeBtn).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(_layout.applyModeBtn).onClick -= _OnClickApplyMode;
        Pool.GetComponent<UIEventListener>(_layout.refuseAllBtn).onClick -= _OnClickRefuseAll;
    }

    public void UpdateGuildApplierList()
    {
        // Only sends the request; the rows are redrawn in _OnAppliers, not here.
        SendNotification(GuildNotes.GET_APPLIED_MEMBER);
    }

    // Appliers as { player_id, player_name, player_lv, player_power }.
    private void _OnAppliers(params object[] args)
    {
        // A missing or wrongly typed argument becomes an empty list, which hides the applied flag
        // and resets the content to no rows.
        _appliers = args.Length > 0 && args[0] is List<object[]> ? (List<object[]>)args[0] : new List<object[]>();
        _layout.appliedFlagSprite.gameObject.SetActive(_appliers.Count > 0);
        _layout.content.Reset(_appliers.Count, 1, _appliers.Count);
        for (int i = 0; i < _layout.content.items.Count; i++)
        {
            // Each entry must hold a boxed long, string, int and int, in that order, because
            // unboxing casts need the exact type.
            object[] a = _appliers[i];
            Get_guild_memberDown member = new Get_guild_memberDown
            {
                player_id = (long)a[0],
                player_name = (string)a[1],
                player_lv = (int)a[2],
                player_power = (int)a[3]
            };
            Pool.GetComponent<GuildMemberItem>(_layout.content.items[i]).MemberInfo(member, (int)GuildManager.GuildMemberInfoType.GUILD_APPLIER);
        }
    }

    private void _OnApplyMode(params object[] args)
    {
        Get_guildDown guild = GuildManager.instance.GuildData;
        bool auto = guild != null && guild.agreeMode == (byte)GuildAgreeMode.Auto;
        _layout.autoAgreeBtnLabel.text = OTManager.Get(auto ? "guild_apply_mode_auto" : "guild_apply_mode_manual");
    }

    private void _OnClickApplyMode(GameObject go)
    {
        Audio.PlayClickOk();
        Get_guildDown guild = GuildManager.instance.GuildData;
        bool auto = guild != null && guild.agreeMode == (byte)GuildAgreeMode.Auto;
        // Sends the opposite of the current mode: auto asks for manual, and manual or no guild
        // data asks for auto.
        SendNotification(GuildNotes.SET_GUILD_APPLY_MODE, (byte)(auto ? GuildAgreeMode.Manual : GuildAgreeMode.Auto));
    }

    private void _OnClickRefuseAll(GameObject go)
    {
        Audio.PlayClickOk();
        // Sends one refusal for each applier in _appliers; the list itself is left unchanged.
        foreach (object[] a in _appliers)
        {
            SendNotification(GuildNotes.REFUSAL_GUILD_MEMBER, (long)a[0]);
        }
    }

    private void _OnClickClose(GameObject go)
    {
        Audio.PlayClickClose();
        ToClosePanel();
    }
}
