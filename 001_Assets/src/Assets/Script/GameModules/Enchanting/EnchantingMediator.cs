/*
 * Opens, refreshes and closes the enchanting panel, its hero selection panel and its rule panel in
 * response to enchanting notifications, and takes each one from the UI pool. Opening the
 * enchanting panel first hides every active fixed-depth panel and remembers them. Closing it
 * recycles the panel and reactivates that same set. Each panel field serves as its open flag: show
 * cases create a panel only when the field is null, and hide cases act only when it is set.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using Basic.Net.Protocol;
using Basic.Manager;

public class EnchantingMediator : Mediator {
    public static string NAME = "EnchantingMediator";

    private EnchantingPanel _enchantingPanel;
    private SelectHeroPanel _selectHeroPanel;
    private EnchantingRulePanel _enchantingRulePanel;
    private List<Panel> _enterShownPanels;

    public EnchantingMediator():base(NAME)
    {

    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        //do nothing
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> noteList = new List<string>();
        noteList.Add(EnchantingNote.SHOW_ENCHANTING_PANEL);
        noteList.Add(EnchantingNote.HIDE_ENCHANTING_PANEL);
        noteList.Add(EnchantingNote.UPDATE_ENCHANTING_PANEL);
        noteList.Add(EnchantingNote.SHOW_ENCHATING_SELECT_HERO_PANEL);
        noteList.Add(EnchantingNote.HIDE_ENCHATING_SELECT_HERO_PANEL);
        noteList.Add(EnchantingNote.SHOW_ENCHANTING_RULE_PANEL);
        noteList.Add(EnchantingNote.HIDE_ENCHANTING_RULE_PANEL);
        return noteList;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case EnchantingNote.SHOW_ENCHANTING_PANEL:
                if (_enchantingPanel == null)
                {
                    // The other panels are hidden before the new panel is taken from the pool, so
                    // the new panel is not among those remembered and later reactivated.
                    _HideEnterPanels();
                    _enchantingPanel = Pool.GetUI("GUI_EnchantingPanel").GetComponent<EnchantingPanel>();
                    _enchantingPanel.UpdateEnchantingPanel(EnchantingPanel.EnchantState.Not_Select_Hero, 0);
                }
                break;
            case EnchantingNote.HIDE_ENCHANTING_PANEL:
                if (_enchantingPanel != null)
                {
                    Pool.Recycle(_enchantingPanel.gameObject);
                    _enchantingPanel = null;
                    _ShowEnterPanels();
                }
                // Sent on every hide request, even when no enchanting panel was open.
                SendNotification("TASK_HIDE_TARGET_PANEL", GotoCmd.Type.Enchanting);
                break;
            case EnchantingNote.UPDATE_ENCHANTING_PANEL:
                if (_enchantingPanel != null && notification.Body != null)
                {
                    // Body must be an object[] of { state, int }, as in { Enchanting_Success, 0 }.
                    // param[0] may be a boxed EnchantState or int, because a boxed enum unboxes to
                    // its underlying int. Other types throw on these casts.
                    object[] param = notification.Body as object[];
                    _enchantingPanel.UpdateEnchantingPanel((EnchantingPanel.EnchantState)(int)param[0], (int)param[1]);
                }
                break;
            case EnchantingNote.SHOW_ENCHATING_SELECT_HERO_PANEL:
                if (_selectHeroPanel == null)
                {
                    _selectHeroPanel = Pool.GetUI("GUI_SelectHeroPanel").GetComponent<SelectHeroPanel>();
                    _selectHeroPanel.UpdateSelectHeroPanel();
                }
                break;
            case EnchantingNote.HIDE_ENCHATING_SELECT_HERO_PANEL:
                if (_selectHeroPanel != null)
                {
                    Pool.Recycle(_selectHeroPanel.gameObject);
                    _selectHeroPanel = null;
                }
                break;
            case EnchantingNote.SHOW_ENCHANTING_RULE_PANEL:
                if (_enchantingRulePanel == null)
                {
                    _enchantingRulePanel = Pool.GetUI("GUI_EnchantingRulePanel").GetComponent<EnchantingRulePanel>();
                }
                // Unlike the other two panels, the rule panel is refreshed on every show request,
                // including when it is already open.
                _enchantingRulePanel.UpdateEnchantingRulePanel();
                break;
            case EnchantingNote.HIDE_ENCHANTING_RULE_PANEL:
                if (_enchantingRulePanel != null)
                {
                    Pool.Recycle(_enchantingRulePanel.gameObject);
                    _enchantingRulePanel = null;
                }
                break;
        }
    }

    private void _HideEnterPanels()
    {
        // Snapshot of the fixed-depth panels active at this moment. _ShowEnterPanels restores
        // exactly this list, and justHide is set on every panel in it before any is deactivated.
        _enterShownPanels = Panel.allPanelsWithFixDepth.FindAll(p => p.gameObject.activeSelf);
        _enterShownPanels.ForEach(p => p.justHide = true);
        _enterShownPanels.ForEach(p => { p.gameObject.SetActive(false); });
    }
    private void _ShowEnterPanels()
    {
        // Null entries, such as panels destroyed in the meantime, are skipped. Panels are
        // reactivated before justHide is cleared, which is the reverse of the hiding order.
        _enterShownPanels.ForEach(p => { if (p != null) p.gameObject.SetActive(true); });
        _enterShownPanels.ForEach(p => { if (p != null) p.justHide = false; });
        _enterShownPanels = null;
    }
}
