/*
 * Routes Lost-QTE notifications to UI panels taken from Pool. SHOW_HOLLY_SKILL_PANEL creates the
 * host panel, and the flash card and lost-QTE panels are found as child layouts inside it.
 * Notifications that build those child panels therefore expect the host to have been shown first.
 * The flash card, help and detail panels are built once and cached in fields. Update and FX
 * notifications act only when their panel already exists.
 */
using System.Collections.Generic;
using Basic;
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

internal class LostQteMediator : Mediator
{
    public static string NAME = "LostQteMediator";
    /// <summary>
    /// The host panel. The flash card and lost-QTE panels are looked up inside its hierarchy.
    /// </summary>
    private HollySkillPanel _panel;
    private LostQtePanel _lostQtePanel;
    private FlashCardPanel _flashCardPanel;
    private QTERulePanel _QTERulePanel;
    private FlashCardDetailPanel _flashCardDetailPanel;
    public LostQteMediator() : base(NAME)
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> notes = new List<string>();
        notes.Add(LostQteNotes.SHOW_LOST_QTE_PANEL);
        notes.Add(LostQteNotes.SHOW_HOLLY_SKILL_PANEL);
        notes.Add(LostQteNotes.HIDE_HOLLY_SKILL_PANEL);
        notes.Add(LostQteNotes.SHOW_FLASH_CARD_PANEL);
        notes.Add(LostQteNotes.INIT_FLASH_CARD_PANEL);
        notes.Add(LostQteNotes.UPDATE_FLASH_CARD_PANEL);
        notes.Add(LostQteNotes.SHOW_HELP_PANEL);
        notes.Add(LostQteNotes.SHOW_DETAIL_FLASH_CARD);
        notes.Add(LostQteNotes.UPDATE_LOST_QTE_PANEL);
        notes.Add(LostQteNotes.HIDE_QTE_FX);
        notes.Add(LostQteNotes.CHANGE_TIME_UPDATE_PANEL);
        notes.Add(LostQteNotes.HIDE_FLASH_CARD_FX);
        notes.Add(LostQteNotes.SHOW_FLASH_CARD_FX);
        notes.Add(LostQteNotes.SHOW_FX_AFTER_BUY_SUCCESS);
        return notes;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case LostQteNotes.SHOW_HOLLY_SKILL_PANEL:
                GameObject temp = Pool.GetUI("GUI_Hollyskill");
                // Each show takes a fresh UI from the pool and replaces the reference, while the
                // cached child panels below are not reset.
                _panel = temp.GetComponent<HollySkillPanel>();
                break;
            case LostQteNotes.HIDE_HOLLY_SKILL_PANEL:
                if (_panel != null)
                { 
                    // The object goes back to the pool, but _panel and the cached child panel
                    // fields are not cleared.
                    Pool.Recycle(_panel.gameObject);
                }
                break;

            case LostQteNotes.SHOW_FLASH_CARD_PANEL:
                // These three cases share a lazy lookup. A card id in the body (an int) goes to
                // InitFlashCard or UpdateFlashCardPanel.
                if (_flashCardPanel == null)
                    _flashCardPanel = Pool.GetComponent<FlashCardPanel>(_panel.gameObject.GetComponentInChildren<Layout_FlashCardPanel>());
                _flashCardPanel.ShowFlashCard();
                break;
            case LostQteNotes.INIT_FLASH_CARD_PANEL:
                if (_flashCardPanel == null)
                    _flashCardPanel = Pool.GetComponent<FlashCardPanel>(_panel.gameObject.GetComponentInChildren<Layout_FlashCardPanel>());
                _flashCardPanel.InitFlashCard((int)notification.Body);
                break;
            case LostQteNotes.UPDATE_FLASH_CARD_PANEL:
                if (_flashCardPanel == null)
                    _flashCardPanel = Pool.GetComponent<FlashCardPanel>(_panel.gameObject.GetComponentInChildren<Layout_FlashCardPanel>());
                _flashCardPanel.UpdateFlashCardPanel((int)notification.Body);
                break;

            case LostQteNotes.SHOW_LOST_QTE_PANEL:
                // Unlike the flash card panel, this one is looked up again on every show and then
                // reopened.
                _lostQtePanel = Pool.GetComponent<LostQtePanel>(_panel.gameObject.GetComponentInChildren<Layout_LostQtePanel>());
                _lostQtePanel.ReOpen();
                break;
            case LostQteNotes.SHOW_HELP_PANEL:
                // The body must be a bool. Once _QTERulePanel is set, later SHOW_HELP_PANEL notes
                // do nothing, because the whole setup sits inside this null check.
                if (_QTERulePanel == null)
                {
                    _QTERulePanel = Pool.GetUI("GUI_QTERulePanel").GetComponent<QTERulePanel>();
                    _QTERulePanel.isFlashCard=(bool)notification.Body;
                    _QTERulePanel.UpdateHelpPanel();
                }
                break;
            case LostQteNotes.SHOW_DETAIL_FLASH_CARD:
                if (_flashCardDetailPanel == null)
                {
                    // The detail panel is built under the 3D UI layer and filled with the card id
                    // sent by FlashCard. As with the help panel, it happens only while the field
                    // is null.
                    _flashCardDetailPanel = Pool.GetComponent<FlashCardDetailPanel>(Pool.Get("GUI_FlashCardDetail", Scene.Instance.uiLayer3D, null));
                    _flashCardDetailPanel.UpdateDetailFlashCard((int)notification.Body);
                }
                break;
            case LostQteNotes.UPDATE_LOST_QTE_PANEL:
                if (_lostQtePanel != null)
                {
                    _lostQtePanel.UpdateQTEPanel();
                }
                break;
            case LostQteNotes.HIDE_QTE_FX:
                if (_lostQtePanel != null)
                {
                    _lostQtePanel.HideQTEFX();
                }
                break;
            case LostQteNotes.CHANGE_TIME_UPDATE_PANEL:
                // This case only checks _panel and performs no action.
                if (_panel != null)
                {
                }
                break;
            case LostQteNotes.HIDE_FLASH_CARD_FX:
                if (_flashCardPanel != null)
                {
                    _flashCardPanel.HideAllCardFX();
                }
                break;
            case LostQteNotes.SHOW_FLASH_CARD_FX:
                if (_flashCardPanel != null)
                {
                    // SHOW_FLASH_CARD_FX calls the no-argument UpdateFlashCardPanel overload,
                    // unlike UPDATE_FLASH_CARD_PANEL, which passes an id.
                    _flashCardPanel.UpdateFlashCardPanel();
                }
                break;
            case LostQteNotes.SHOW_FX_AFTER_BUY_SUCCESS:
                if (_flashCardPanel != null)
                {
                    // The body is the bought card's id, sent by LostQteProxy after a successful
                    // buy from day 7 on.
                    _flashCardPanel.ShowFxAfterBuyCard((int)notification.Body);
                }
                break;
        }
    }
}
