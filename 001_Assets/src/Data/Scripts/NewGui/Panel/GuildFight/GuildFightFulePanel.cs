/*
 * Rules popup for the guild fight: it shows the localized rule text, and its close button closes
 * the panel. While it is open, the guild-fight panel's buff effects are switched off through the
 * parent setter and back on when it is disposed.
 */
using Game;
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;
using Basic;
using Basic.Managers;

public class GuildFightFulePanel : Panel
{
    private Layout_GuildFightFulePanel _mLayout;
    private GuildFightPanel _parent;

    private Layout_GuildFightFulePanel _layout
    {
        get
        {
            if (_mLayout == null) { _mLayout = GetComponent<Layout_GuildFightFulePanel>(); }
            return _mLayout;
        }
    }

    public UILabel txtRule
    { get { return _layout.txtRule; } }

    public UIButton btnClose
    { get { return _layout.btnClose; } }

    public GuildFightPanel parent
    {
        get { return _parent; }
        // Setting the parent switches off that panel's buff effects right away.
        set { _parent = value; _parent.DeActivateBuffEffects();}
    }

    protected override void _Init()
    {
        txtRule.text = OTManager.Get("guild_fight_rule");
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnMaskClick;
    }

    /// <summary>
    /// Switches the parent's buff effects back on and drops the reference, then removes the click
    /// handler added in _Init.
    /// </summary>
    protected override void _Dispose()
    {
        if (_parent != null){
            _parent.ActivateBuffEffects();
            _parent = null;
        }
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnMaskClick;
    }

    private void _OnMaskClick(GameObject go)
    {
        Audio.PlayClickClose();
        ToClosePanel();
    }
}
