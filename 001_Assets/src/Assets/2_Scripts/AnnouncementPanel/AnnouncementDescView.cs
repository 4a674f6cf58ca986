/*
 * Shows the detail page for one announcement and sends the player to the game feature that the
 * announcement points to. The opening code wires the back and action buttons and may swap the
 * background sprite, so entity must already be set when _Init runs. The back button returns the
 * view to the pool. The action button goes through _JumpToModule, which checks the player's level
 * for some announcement types before it opens a panel or a module.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using Basic.Managers;
using Basic.Localization;
using Basic.TPL;
using Basic.Net.Protocol;

/// <summary>
/// 公告模块公告内容详情显示界面
/// </summary>

public class AnnouncementDescView :Panel
{
    private Layout_AnnouncementDescView _mLayout;
    private AnnouncementTplItem _entity;

    private Layout_AnnouncementDescView _layout
    {
        get
        {
            if (_mLayout == null)
                _mLayout = GetComponent<Layout_AnnouncementDescView>();
            return _mLayout;
        }
    }

    public UIButton back
    {
        get { return _layout.back; }
    }

    public UIButton goAction
    {
        get { return _layout.goAction; }
    }

    /// <summary>
    /// Holds the announcement shown here; both _Init and ClickBtn read it.
    /// </summary>
    public AnnouncementTplItem entity
    {
        get { return _entity; }  
        set { _entity = value; }
    }

    protected override void _Init()
    {

        Pool.GetComponent<UIEventListener>(back).onClick += onClickreturnBack;
        Pool.GetComponent<UIEventListener>(goAction).onClick += ClickBtn;
        // Only child sprites named "Background" are changed, and only for announcements whose
        // pic_id is "notic_1"; other announcements keep the prefab's sprite.
        UISprite[] spriteLis = gameObject.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < spriteLis.Length; i++)
        {
            if (spriteLis[i].gameObject.name == "Background" && entity.pic_id == "notic_1")
            {
                spriteLis[i].spriteName = "Notice_large";
            }
        }
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(back).onClick -= onClickreturnBack;
        Pool.GetComponent<UIEventListener>(goAction).onClick -= ClickBtn;
    }

    private void onClickreturnBack(GameObject go)
    {
        // Returns this view to the pool instead of destroying it; _Dispose is where the handlers
        // are removed.
        Pool.Recycle(gameObject);
        Audio.PlayClickReturn();
    }
   
    private void ClickBtn(GameObject go)
    {
        // The jump runs before the click sound, and the view stays open whether or not the jump
        // succeeds.
        _JumpToModule(entity);
        Audio.PlayClickOk();
    }

    /// <summary>
    /// 判断跳转模块
    /// </summary>
    private void _JumpToModule(AnnouncementTplItem entity)
    {
        // ACTIVITYSHOW, OTHERTYPE and GUILDSHOW each require a minimum level; the other types open
        // at once. For example, at player level 10 with showPvPLevel 15, OTHERTYPE shows the limit
        // hint with "15" and sends no notification. Unknown types do nothing.
        switch (entity.type)
        {
            case AnnouncementType.HEROSHOW:
                Facade.Instance.SendNotification("SHOW_HERO_PANEL");
                break;
            case AnnouncementType.ACTIVITYSHOW:
                if (PlayerManager.me.playerLevel < PlayerManager.instance.showActivityBattleLevel)
                {
                    Hint.Show(OTManager.Get("Announcement_open_limit", PlayerManager.instance.showActivityBattleLevel.ToString()));
                    break;
                }
                Facade.Instance.SendNotification("SHOW_ACTIVITY_BATTLE_PANEL");
                break;
            case AnnouncementType.STOREYSHOW:
                Facade.Instance.SendNotification("SHOW_DIAMONDSHOP");
                break;
            case AnnouncementType.TROOPSHOW:
                Facade.Instance.SendNotification("SHOW_LOTTERY");
                break;
            case AnnouncementType.OTHERTYPE:
                if (PlayerManager.me.playerLevel < PlayerManager.instance.showPvPLevel)
                {
                    Hint.Show(OTManager.Get("Announcement_open_limit", PlayerManager.instance.showPvPLevel.ToString()));
                    break;
                }
                Facade.Instance.SendNotification("SHOW_PVP_PANEL");
                break;
            case AnnouncementType.GUILDSHOW:
                if (PlayerManager.me.playerLevel < PlayerManager.instance.showGuildLevel)
                {
                    Hint.Show(OTManager.Get("Announcement_open_limit", PlayerManager.instance.showGuildLevel.ToString()));
                    break;
                }
                // Guild is opened by adding a module rather than by sending a notification.
                ModuleManager.instance.AddAdditionalModule(typeof(GuildModule), null);
                break;
            default: break;
        }
    }

}
