/*
 * Handles an announcement click. The notification body is read as an announcement template item,
 * and its type decides the action: either ask for the description view or open a URL. A null body
 * is ignored.
 */
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class AnnouncementCmd : SimpleCommand
{
    public static string NAME = "AnnouncementCmd";

    public override void Execute(INotification notification)
    {
        if (notification.Body != null)
        {
            AnnouncementTplItem entity = notification.Body as AnnouncementTplItem;
            // Six tag types all send SHOW_DESCVIEW_PANEL with the entity so that the mediator
            // shows its detail view. TAG_ACT instead passes entity.effect to Application.OpenURL,
            // and MAX or any other value does nothing.
            switch (entity.type)
            {
                case AnnouncementType.TAG_DOTA:
                    SendNotification(AnnouncementNotes.SHOW_DESCVIEW_PANEL, entity);
                    break;
                case AnnouncementType.TAG_ORIGINAL_SOUL_FETTERS:
                    SendNotification(AnnouncementNotes.SHOW_DESCVIEW_PANEL, entity);
                    break;
                case AnnouncementType.TAG_PURE_GOLDEN_SOUL:
                    SendNotification(AnnouncementNotes.SHOW_DESCVIEW_PANEL, entity);
                    break;
                case AnnouncementType.TAG_NOTICE_BOARD:
                    SendNotification(AnnouncementNotes.SHOW_DESCVIEW_PANEL, entity);
                    break;
                case AnnouncementType.TAG_CHIEF_LIU_WU:
                    SendNotification(AnnouncementNotes.SHOW_DESCVIEW_PANEL, entity);
                    break;
                case AnnouncementType.TAG_BOUNTY_HUNTER:
                    SendNotification(AnnouncementNotes.SHOW_DESCVIEW_PANEL, entity);
                    break;

                case AnnouncementType.TAG_ACT:
                    Application.OpenURL(entity.effect);
                    break;

                case AnnouncementType.MAX:
                    break;
                default:
                    break;
            }
        }
    }
}
