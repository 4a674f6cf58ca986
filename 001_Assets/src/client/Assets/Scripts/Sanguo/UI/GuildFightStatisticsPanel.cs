/*
 * Requests the fight statistics on init and draws one GuildFightStatisticsItem per record when
 * UpdateContent receives them. While the panel is open, the owning GuildFightPanel's buff effects
 * are switched off: setting parent turns them off, and _Dispose turns them back on and drops the
 * reference.
 */
using UnityEngine;
using NetProtocol;

// This fight's attacks: who attacked whom, the result, the resources robbed and the video of each.
public class GuildFightStatisticsPanel : Panel
{
    private Layout_GuildFightStatisticsPanel _mLayout;
    private GuildFightPanel _parent;

    private Layout_GuildFightStatisticsPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GuildFightStatisticsPanel>();
            }
            return _mLayout;
        }
    }

    public GuildFightPanel parent
    {
        get { return _parent; }
        // Assigning a parent switches its buff effects off at once; _Dispose is the only place
        // that restores them.
        set
        {
            _parent = value;
            _parent.DeActivateBuffEffects();
        }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(_layout.closeBtn).onClick += _OnClickClose;
        SendNotification(GuildNotes.FIGHT_STATISTICS);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_layout.closeBtn).onClick -= _OnClickClose;
        if (_parent != null)
        {
            _parent.ActivateBuffEffects();
            _parent = null;
        }
    }

    public void UpdateContent(Guild_fight_statistics[] data)
    {
        // Null data builds an empty list.
        Guild_fight_statistics[] list = data ?? new Guild_fight_statistics[0];
        _layout.content.Build<GuildFightStatisticsItem, Guild_fight_statistics>(list.Length, 1, list);
    }

    private void _OnClickClose(GameObject go)
    {
        Audio.PlayClickClose();
        ToClosePanel();
    }
}
