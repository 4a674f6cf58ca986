/*
 * Shows the guild's member list for transferring ownership. On init it subscribes to the guild
 * manager's member-update event, wires the close button and sends a notification with the guild id
 * to request the members. When the update arrives, OnUpdateMember resizes the content grid to the
 * member count and fills each row from the member data. _Dispose removes the same listener and
 * click handler, so every init must be paired with a dispose.
 */
using UnityEngine;
using System;
using Basic;
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class GuildTransferPanel : Panel 
{
    #region instance
    Layout_GuildTransferPanel _mLayout;

    Layout_GuildTransferPanel _layout
    {
        get
        {
            // The layout component is looked up once, on first access, and cached for later calls.
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GuildTransferPanel>();
            }
            
            return _mLayout;
        }
    }

    public UILabel title{get{return _layout.title;}}
    public UIButton closeBtn {get{return _layout.closeBtn;}}
    public Phalanx content{get{return _layout.content;}}
    #endregion

    protected override void _Init()
    {
        EventManager.instance.AddEventListener(GuildManager.instance,"GUILD_UPDATE_MEMBERS",OnUpdateMember);
        _AddButtonEvents();
        _RequestMemberList();
    }

    protected override void _Dispose()
    {
        EventManager.instance.RemoveEventListener(GuildManager.instance,"GUILD_UPDATE_MEMBERS",OnUpdateMember);
        _RemoveButtonEvents();
    }

    void _OnClosePanel(GameObject go)
    {
        Audio.PlayClickClose();
        ToClosePanel();
    }

    void OnUpdateMember(params object[] args)
    {
        Log.Debug("Update member");
        content.Reset(GuildManager.instance.MemberData.Count,1,GuildManager.instance.MemberData.Count + 1);
        Log.Debug("Member Count: " + GuildManager.instance.MemberData.Count);
        // Row i is filled from MemberData[i], so the grid's item count must stay within the member
        // list length.
        for (int i = 0;i< content.items.Count;i++)
        {
            var item = content.Get(i).GetComponent<GuildOwnerTransferItem>();
            object[] member = GuildManager.instance.MemberData[i];
            item.MemberInfo(member, 2);
        }
    }

    void _RequestMemberList()
    {
        Facade.Instance.SendNotification("GUILD_MEMEBERS",GuildManager.instance.GuildData.guild_id);
    }

    #region button events
    void _AddButtonEvents()
    {
        Pool.GetComponent<UIEventListener>(closeBtn).onClick += _OnClosePanel;
    }

    void _RemoveButtonEvents()
    {
        Pool.GetComponent<UIEventListener>(closeBtn).onClick -= _OnClosePanel;
    }
    #endregion
}
