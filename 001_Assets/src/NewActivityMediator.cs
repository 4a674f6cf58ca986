/*
 * Opens, refreshes and closes the new-activity panel in answer to three notifications. Show takes
 * the panel from the UI pool only when none is cached. The panel's own _Init then requests the
 * activity list. Update and hide act only while a panel is cached. Hide asks the panel to close
 * and drops the reference, so the next show fetches a fresh one.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Managers;

public class NewActivityMediator : Mediator
{
    private NewActivityPanel _newActivityPanel;
    /// <summary>
    /// Declared with new to hide the base class's NAME. The constructor passes it on as the
    /// registration key.
    /// </summary>
    public new static string NAME = "NewActivityMediator";
    
    public NewActivityMediator() : base(NAME)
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
        List<string> list = new List<string>();
        
        list.Add(NewActivityNotes.SHOW_NEW_ACTIVITY_PANEL);
        list.Add(NewActivityNotes.HIDE_NEW_ACTIVITY_PANEL);
        list.Add(NewActivityNotes.UPDATE_NEW_ACTIVITY_PANEL);

        return list;
    }
    
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NewActivityNotes.SHOW_NEW_ACTIVITY_PANEL:
                _ShowNewActivityPanel();
                break;
            case NewActivityNotes.HIDE_NEW_ACTIVITY_PANEL:
                _HideNewActivityPanel();
                break;
            case NewActivityNotes.UPDATE_NEW_ACTIVITY_PANEL:
                _UpdateNewActivityPanel();
                break;
            default:
                break;
        }
    }
    private void _ShowNewActivityPanel()
    {
        if (null == _newActivityPanel)
        {
            // The cached reference makes repeated show notifications a no-op while the panel is
            // open.
            _newActivityPanel = Pool.GetUI("GUI_SpecialActivity").GetComponent<NewActivityPanel>();
        }
    }
    
    private void _UpdateNewActivityPanel()
    {
        if (null != _newActivityPanel)
        {
            _newActivityPanel.UpdateContent();
        }
    }

    private void _HideNewActivityPanel()
    {
        if (null != _newActivityPanel)
        {
            _newActivityPanel.ToClosePanel();
            // Clearing the reference keeps later update notifications away from a closed panel.
            _newActivityPanel = null;
        }
    }
}
