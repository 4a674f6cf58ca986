/*
 * Shows a popup with a mask, fills its labels from a Get_guildDown by child name, and closes on
 * its close button.
 */
using UnityEngine;
using NetProtocol;

// Another guild's card: name, id, members, power, rank and notice.
public class GuildInfoPanel : Panel
{
    private UIButton _btnClose;

    protected override void _PreStart()
    {
        isPopup = true;
        hasMask = true;
    }

    protected override void _Init()
    {
        _btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose");
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickClose;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickClose;
    }

    /// <summary>
    /// The member count is shown against GUILD_MEMBER_MAX_NUM, and a rank of 0 or below shows the
    /// guild_no text, as in the guild hall.
    /// </summary>
    public void UpdateContent(Get_guildDown data)
    {
        _SetText("txtName", data.guild_name);
        _SetText("txtId", data.guild_id.ToString());
        _SetText("txtMember", data.member_count + "/" + GuildManager.GUILD_MEMBER_MAX_NUM);
        _SetText("txtPower", data.power.ToString());
        _SetText("txtRank", data.rank > 0 ? data.rank.ToString() : OTManager.Get("guild_no"));
        _SetText("txtNotice", data.notice);
    }

    private void _SetText(string child, string text)
    {
        // Finds the named child and its label on every call, so each text written costs a lookup.
        Pool.GetComponent<UILabel>(UIUtil.GetChildByName<Transform>(gameObject, child, true).gameObject).text = text;
    }

    private void _OnClickClose(GameObject go)
    {
        Audio.PlayClickClose();
        ToClosePanel();
    }
}
