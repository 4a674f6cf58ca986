/*
 * Shows one guild member's card from a Guild_player_infoDown and lets the viewer act on that
 * member. UpdateContent must run before any button is clicked, because it stores the data whose id
 * every click handler sends. _Init subscribes the click handlers and _Dispose removes the same
 * delegates, so the two lists must stay matched. Each action sends one GuildNotes notification
 * carrying the member id and then closes the panel.
 */
using System;
using UnityEngine;
using NetProtocol;

// A member's card: level, office, power and fight teams; the president and managers act on him from here.
public class GuildMemberInfoPanel : Panel
{
    private Layout_GuildMemberInfoPanel _mLayout;
    private Guild_player_infoDown _data;

    /// <summary>
    /// The layout component is looked up on first access and then cached.
    /// </summary>
    private Layout_GuildMemberInfoPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GuildMemberInfoPanel>();
            }
            return _mLayout;
        }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(_layout.removeBtn).onClick += _OnClickRemove;
        Pool.GetComponent<UIEventListener>(_layout.manageBtn).onClick += _OnClickManage;
        Pool.GetComponent<UIEventListener>(_layout.assignmentBtn).onClick += _OnClickAssignment;
        // The mask is optional, so click-to-close is wired only when it exists; _Dispose repeats
        // the same check.
        if (Mask != null)
        {
            Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickClose;
        }
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_layout.removeBtn).onClick -= _OnClickRemove;
        Pool.GetComponent<UIEventListener>(_layout.manageBtn).onClick -= _OnClickManage;
        Pool.GetComponent<UIEventListener>(_layout.assignmentBtn).onClick -= _OnClickAssignment;
        if (Mask != null)
        {
            Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickClose;
        }
    }

    public void UpdateContent(Guild_player_infoDown data)
    {
        // The click handlers send this member's id.
        _data = data;
        _layout.nameLabel.text = data.nickname;
        _layout.levelLabel.text = data.level.ToString();
        _layout.powerLabel.text = data.power.ToString();
        _layout.playerSprite.spriteName = data.icon.ToString();
        // The office text key is built from the office number, so office 2 reads key
        // "guild_office_2".
        _layout.officeLabel.text = OTManager.Get("guild_office_" + data.office);
        // Slot i shows the team whose teamId is i+1. With teams 1 and 3 on three slots, slot index
        // 1 stays empty, and a null teams array empties every slot.
        for (int i = 0; i < _layout.teams.Count; i++)
        {
            GuildMercenaryTeam team = data.teams == null ? null : Array.Find(data.teams, t => t.teamId == i + 1);
            _layout.teams[i].Reset(1, 5, 5);
            for (int j = 0; j < _layout.teams[i].items.Count; j++)
            {
                GuildFightHeroItem hero = Pool.GetComponent<GuildFightHeroItem>(_layout.teams[i].items[j]);
                // A hero cell is filled only when the team has a j-th hero; otherwise its content
                // is hidden and its old data is left in place.
                bool has = team != null && j < team.heros.Length;
                if (has)
                {
                    hero.UpdateContent(team.heros[j]);
                }
                hero.content.gameObject.SetActive(has);
            }
        }

        // The president acts on anyone else; a manager removes common members only.
        int myOffice = GuildManager.instance.oneselfData != null ? GuildManager.instance.oneselfData.office : (int)OfficeType.Elite;
        bool isMe = data.id == PlayerManager.me.playerId;
        bool isPresident = myOffice == (int)OfficeType.President;
        // A lower office number means a higher rank, so remove shows only when the viewer's number
        // is strictly lower. The president (1) removes 2 and 3, and a vice president (2) removes
        // 3. With no own data the viewer counts as Elite (3) and can remove no one.
        _layout.removeBtn.gameObject.SetActive(!isMe && myOffice < data.office);
        _layout.manageBtn.gameObject.SetActive(!isMe && isPresident);
        _layout.assignmentBtn.gameObject.SetActive(!isMe && isPresident);
        // This uses the same test as _OnClickManage, so the label matches the notification that is
        // sent.
        _layout.manageBtnLabel.text = OTManager.Get(data.office == (byte)OfficeType.VicePresident ? "guild_cancel_manager" : "guild_set_manager");
    }

    private void _OnClickRemove(GameObject go)
    {
        Audio.PlayClickOk();
        // The panel closes right after sending, without waiting for the server's answer.
        SendNotification(GuildNotes.DELETE_GUILD_MEMBERS, _data.id);
        ToClosePanel();
    }

    private void _OnClickManage(GameObject go)
    {
        Audio.PlayClickOk();
        SendNotification(_data.office == (byte)OfficeType.VicePresident ? GuildNotes.CANCEL_GUILD_MANAGER : GuildNotes.SET_GUILD_MANAGER, _data.id);
        ToClosePanel();
    }

    private void _OnClickAssignment(GameObject go)
    {
        Audio.PlayClickOk();
        SendNotification(GuildNotes.TRANSFER_GUILD, _data.id);
        ToClosePanel();
    }

    private void _OnClickClose(GameObject go)
    {
        Audio.PlayClickClose();
        ToClosePanel();
    }
}
