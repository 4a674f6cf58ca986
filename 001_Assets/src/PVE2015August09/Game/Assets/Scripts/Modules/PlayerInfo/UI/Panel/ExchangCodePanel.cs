/*
 * One input panel serves both invitation codes and exchange codes. The CodeType stored by Init
 * decides which protocol the Enter button sends and which hide note Close sends. _Init finds the
 * input, buttons and title by child name, so Init, which writes to them, must run after it.
 */
using System;
using Basic;
using Basic.Managers;
using Global;
using NetProtocol;
using PureMVC.Patterns;

/// <summary>
/// 兑换码
/// </summary>
public class ExchangCodePanel : Panel
{
    protected override void _PreStart()
    {
        isPopup = true;
        hasMask = true;
    }

    UIInput _Input;
    UIButton _btnEnter;
    UIButton _btnClose;
    UILabel _labTitle;

    CodeType m_CodeType;

    protected override void _Init()
    {
        _Input = UIUtil.GetChildByName<UIInput>(gameObject, "Input");
        _btnEnter = UIUtil.GetChildByName<UIButton>(gameObject, "Enter");
        _btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "Close");
        _labTitle = UIUtil.GetChildByName<UILabel>(gameObject, "LabTitle");

        Pool.GetComponent<UIEventListener>(_btnEnter).onClick += _OnClickEnter;
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickClose;
    }

    public void Init(string title, string defaultValue, CodeType codeType)
    {
        _labTitle.text = title;
        _Input.defaultText = defaultValue;
        m_CodeType = codeType;
    }

    private void _OnClickClose(UnityEngine.GameObject go)
    {
        switch (m_CodeType)
        {
            case CodeType.Invitation:
                Facade.Instance.SendNotification(SetupNotes.HIDE_INVITATION_CODE);
                break;
            case CodeType.Exchange:
                Facade.Instance.SendNotification(SetupNotes.HIDE_EXCHANGE_CODE);
                break;
            default:
                break;
        }
    }

    private void _OnClickEnter(UnityEngine.GameObject go)
    {
        switch (m_CodeType)
        {
            case CodeType.Invitation:
                // The input is trimmed before sending. A reply with code zero makes SetupProxy
                // hide this panel; otherwise the panel stays open.
                ProtocolManager.instance.SendMessage(25000, new InvitationCodeUp { code = _Input.value.Trim() });
                break;
            case CodeType.Exchange:
                // Exchange codes go out on 13106, and SetupProxy answers a zero reply on that id
                // with HIDE_EXCHANGE_CODE.
                ProtocolManager.instance.SendMessage(13106, new NetProtocol.SeedRewardCode { rewardCode = _Input.value.Trim()  });
                break;
            default:
                break;
        }
    }
}
