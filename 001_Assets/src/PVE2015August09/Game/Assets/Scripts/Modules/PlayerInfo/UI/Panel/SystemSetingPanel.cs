using Basic;
using Basic.Managers;
using PureMVC.Patterns;

/// <summary>
/// 系统设置界面: 关闭, CDKey兑换, 邀请码, 声音开关
/// </summary>
public class SystemSetingPanel : Panel
{
    Layout_SystemSetingPanel _mLayout;
    Layout_SystemSetingPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_SystemSetingPanel>();
            }
            return _mLayout;
        }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(_layout.m_btnClose).onClick += _OnClickClose;
        Pool.GetComponent<UIEventListener>(_layout.m_btnExchange).onClick += _OnClickExchange;
        Pool.GetComponent<UIEventListener>(_layout.m_btnInvitation).onClick += _OnClickInvitation;
        Pool.GetComponent<UIEventListener>(_layout.m_btnSound).onClick += _OnClickSound;
        _UpdateSound();
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_layout.m_btnClose).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(_layout.m_btnExchange).onClick -= _OnClickExchange;
        Pool.GetComponent<UIEventListener>(_layout.m_btnInvitation).onClick -= _OnClickInvitation;
        Pool.GetComponent<UIEventListener>(_layout.m_btnSound).onClick -= _OnClickSound;
    }

    void _OnClickClose(UnityEngine.GameObject go)
    {
        Audio.PlayClickClose();
        Facade.Instance.SendNotification(SetupNotes.HIDE_SYSTEM_SETING);
    }

    void _OnClickExchange(UnityEngine.GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(SetupNotes.SHOW_EXCHANGE_CODE);
    }

    void _OnClickInvitation(UnityEngine.GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(SetupNotes.SHOW_INVITATION_CODE);
    }

    void _OnClickSound(UnityEngine.GameObject go)
    {
        Audio.musicActive = !Audio.musicActive;
        Audio.sfxActive = Audio.musicActive;
        _UpdateSound();
    }

    void _UpdateSound()
    {
        _layout.m_labSound.text = OTManager.Get(Audio.musicActive ? "setup_sound_on" : "setup_sound_off");
    }
}
