/*
 * Dialog for typing a new guild name. It lazily fetches its layout component and exposes the close
 * button, confirm button and name label. GuildEnterPanel hooks the confirm button and reads the
 * label, while this panel itself only handles closing.
 */
using UnityEngine;
using PureMVC.Patterns;

public class GuildCreatPanel : Panel
{
    private Layout_GuildCreatPanel _mLayout;

    public GuildCreatPanel()
    { 
    }

    private Layout_GuildCreatPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GuildCreatPanel>();
            }

            return _mLayout;
        }
    }

    public UIButton closeBtn
    {
        get
        {
            return _layout.closeBtn;
        }
    }

    public UIButton createGuildBtn
    {
        get
        {
            return _layout.createGuildBtn;
        }
    }

    public UILabel nameLabel
    {
        get
        {
            return _layout.nameLabel;
        }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(closeBtn).onClick += OnClosePanel;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(closeBtn).onClick -= OnClosePanel;
    }

    private void _OnSelect(GameObject go)
    {
        InputPanel.Show(nameLabel);
    }

    /// <summary>
    /// Closing plays the close sound, closes the panel and sends TASK_HIDE_TARGET_PANEL with the
    /// Guild goto type.
    /// </summary>
    private void OnClosePanel(GameObject go)
    {
        Audio.PlayClickClose();
        ToClosePanel();
        Facade.Instance.SendNotification("TASK_HIDE_TARGET_PANEL", GotoCmd.Type.Guild);
    }
}
