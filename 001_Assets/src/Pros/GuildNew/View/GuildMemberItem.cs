/*
 * Shows one row of the guild's member or applier list and turns its three buttons into guild
 * notifications that carry the row's player id. MemberInfo fills the labels and keeps the id and
 * type that the click handlers later send, so a click before MemberInfo sends 0. Handlers are
 * added on enable and removed on disable, so each button has one subscription while the row is
 * shown.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;

// A member (type 2) or an applier (type 1) of my guild; an applier can be taken in or refused.
public class GuildMemberItem : MonoBehaviour
{
    private Layout_GuildMemberItem _mLayout;
    private long _playerId;
    private int _type;

    private Layout_GuildMemberItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = Pool.GetComponent<Layout_GuildMemberItem>(gameObject);
            }
            return _mLayout;
        }
    }

    private void OnEnable()
    {
        Pool.GetComponent<UIEventListener>(_layout.detailsBtn).onClick += _OnClickDetails;
        Pool.GetComponent<UIEventListener>(_layout.determineBtn).onClick += _OnClickDetermine;
        Pool.GetComponent<UIEventListener>(_layout.refuseBtn).onClick += _OnClickRefuse;
    }

    private void OnDisable()
    {
        Pool.GetComponent<UIEventListener>(_layout.detailsBtn).onClick -= _OnClickDetails;
        Pool.GetComponent<UIEventListener>(_layout.determineBtn).onClick -= _OnClickDetermine;
        Pool.GetComponent<UIEventListener>(_layout.refuseBtn).onClick -= _OnClickRefuse;
    }

    public void MemberInfo(Get_guild_memberDown member, int type)
    {
        _playerId = member.player_id;
        _type = type;
        // Type 1 (GUILD_APPLIER) hides the office and shows the take-in and refuse buttons; any
        // other type hides those buttons.
        bool isApplier = type == (int)GuildManager.GuildMemberInfoType.GUILD_APPLIER;
        _layout.playerName.text = member.player_name;
        _layout.playerLevel.text = member.player_lv.ToString();
        _layout.playerPower.text = member.player_power.ToString();
        _layout.playerIcon.spriteName = member.player_icon.ToString();
        // The office number picks a localized key, such as guild_office_3 for office 3.
        _layout.officeLabel.text = isApplier ? string.Empty : OTManager.Get("guild_office_" + member.office);
        _layout.vipGameObject.SetActive(member.player_vip > 0);
        _layout.playerVipLabel.text = member.player_vip.ToString();
        // Highlights the row of the local player.
        _layout.bgBlue.gameObject.SetActive(member.player_id == PlayerManager.me.playerId);
        _layout.determineBtn.gameObject.SetActive(isApplier);
        _layout.refuseBtn.gameObject.SetActive(isApplier);
    }

    private void _OnClickDetails(GameObject go)
    {
        Audio.PlayClickOk();
        // The body packs the id and the row's type, widened to long, so the receiver can tell a
        // member from an applier.
        Facade.Instance.SendNotification(GuildNotes.GUILD_PLAYER_INFO, new long[] { _playerId, _type });
    }

    private void _OnClickDetermine(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(GuildNotes.ADD_GUILD_MEMBERS, _playerId);
    }

    private void _OnClickRefuse(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(GuildNotes.REFUSAL_GUILD_MEMBER, _playerId);
    }
}
