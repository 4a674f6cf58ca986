/*
 * Drives the formation screen. On register it opens one of two panel prefabs, chosen by the proxy
 * type, and it answers five formation notifications by refreshing the panel. It also keeps a list
 * of floating teamer icons in step with proxy.team. The icons live on their own UIPanel, drawn
 * above the formation panel, and are created only on SHOW_TEAMER, so _teamers and _teamerPanel
 * stay null until that note has arrived. Icon i in _teamers matches hero i in proxy.team and the
 * panel's animationLight slot i. On removal, the panel and icons are recycled.
 */
using PureMVC.Patterns;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;
using System;
using System.Collections;

public class FormationMediator : Mediator {

    /// <summary>
    /// Declared with new to hide the base NAME; FormationModule passes it to RemoveMediator.
    /// </summary>
    public static new string NAME = "FormationMediator";

    private FormationPanel _panel;

    private List<TeamerItem> _teamers;
    private UIPanel _teamerPanel;

    public FormationMediator()
        : base(NAME)
    {

    }

    public FormationProxy proxy
    {
        get { return Facade.RetrieveProxy(FormationProxy.NAME) as FormationProxy; }
    }

    public override void OnRegister()
    {
        _ShowPanel();
    }

    public override void OnRemove()
    {
        _HidePanel();
        _HideTeamers();
    }


    public override IList<string> ListNotificationInterests()
    {
        var notificationInterests = new List<string>();
        notificationInterests.Add(FormationNotes.TEAM_FULL);
        notificationInterests.Add(FormationNotes.TEAM_UPDATE);
        notificationInterests.Add(FormationNotes.SHOW_TEAMER);
        notificationInterests.Add(FormationNotes.TEAM_CHANGE);
        notificationInterests.Add(FormationNotes.TEAM_RESET);
        return notificationInterests;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case FormationNotes.TEAM_FULL:
                _panel.TeamFull();
                break;
            case FormationNotes.TEAM_UPDATE:
                _panel.UpdateContent();
                _UpdateTeamers();
                break;
            case FormationNotes.SHOW_TEAMER:
                _ShowTeamers();
                break;
            case FormationNotes.TEAM_CHANGE:
                _ChangeTeamers();
                _panel.UpdateContent();
                break;
            case FormationNotes.TEAM_RESET:
                _ResetTeamers();
                _panel.UpdateContent();
                break;
            default:
                break;
        }
    }

    private void _ShowPanel()
    {
        // Type 6 gets the guild attack layout, and every other type shares the standard formation
        // prefab.
        if (proxy.type == 6)
        {
            _panel = Pool.GetUI<FormationPanel>("GUI_GuildAttackFormationPanel", true);
        }
        else {
            _panel = Pool.GetUI<FormationPanel>("GUI_FormationPanel", true);
        }

    }

    private void _HidePanel()
    {
        Pool.Recycle(_panel.gameObject);
        _panel = null;
    }

    private void _ShowTeamers()
    {
        _teamerPanel = new GameObject("TeamerPanel").AddComponent<UIPanel>();
        _teamerPanel.transform.parent = Scene.Instance.uiLayer2D;
        _teamerPanel.transform.localPosition = Vector3.zero;
        _teamerPanel.transform.localScale = Vector3.one;
        // Sits one above the panel's adjusted depth, plus 5 more when the panel is not in
        // Panel.allPanels, so the icons draw over the formation panel.
        _teamerPanel.depth = _panel.AdjustPanelDepth() + 1;
        if (!Panel.allPanels.Contains(_panel))
        {
            _teamerPanel.depth += 5;
        }
        List<HeroData> teamerDatas = proxy.team;
        _teamers = new List<TeamerItem>();
        for (int i = 0; i < teamerDatas.Count; i++)
        {
            GameObject fi = Pool.Get("GUI_MoveIcon", _teamerPanel.transform);
            TeamerItem teamer = Pool.GetComponent<TeamerItem>(fi);
            teamer.UpdateContent(teamerDatas[i]);
            // Each icon starts on the animationLight slot with the same index, so the panel needs
            // at least as many slots as there are team members.
            teamer.transform.localPosition = _panel.animationLight[i].transform.localPosition;
            _teamers.Add(teamer);
        }
    }

    private void _HideTeamers()
    {
        foreach (TeamerItem teamer in _teamers)
        {
            Pool.Recycle(teamer.gameObject);
        }
        // The container was made with new GameObject rather than taken from the pool, so it is
        // destroyed instead of recycled.
        GameObject.Destroy(_teamerPanel.gameObject);
        _teamers = null;
        _teamerPanel = null;
    }

    private void _UpdateTeamers()
    {
        List<HeroData> teamerDatas = proxy.team;
        // Handles a difference of one hero per notification, which is what JoinTeam and QuitTeam
        // each produce before sending TEAM_UPDATE. Example: with team [A,C] and icons [A,C],
        // joining B with a queue between them gives team [A,B,C]; FindIndex returns 1, the new
        // icon is inserted at 1, and C's icon slides to slot 2.
        if (teamerDatas.Count > _teamers.Count)
        {
            int index = teamerDatas.FindIndex(h => !_teamers.Exists(t => t.hero == h));
            GameObject fi = Pool.Get("GUI_MoveIcon", _teamerPanel.transform);
            TeamerItem teamer = Pool.GetComponent<TeamerItem>(fi);
            teamer.UpdateContent(teamerDatas[index]);
            _teamers.Insert(index, teamer);
            _panel.DisableTouch();
            // queue / 10000 picks the column the hero is listed in. For example, queue 20315 gives
            // 2, the second phalanx. The new icon starts at that list item's position, so it
            // appears to fly from the list into its slot.
            switch (teamer.hero.queue / 10000)
            {
                case 1:
                    teamer.transform.position = _panel.firstPhalanx.items.Find(item => item.GetComponent<FormationItem>().data == teamer.hero).transform.position;
                    break;
                case 2:
                    teamer.transform.position = _panel.secondPhalanx.items.Find(item => item.GetComponent<FormationItem>().data == teamer.hero).transform.position;
                    break;
                case 3:
                    teamer.transform.position = _panel.thirdPhalanx.items.Find(item => item.GetComponent<FormationItem>().data == teamer.hero).transform.position;
                    break;
                default:
                    Log.Debug("Add没有找到该英雄的所在列表" + teamer.hero.name + ":" + teamer.hero.queue);
                    break;
            }
            teamer.transform.localPosition -= _panel.GetScrollViewPanelCenter();
            // Touch stays disabled until this icon lands; then the target slot is highlighted and
            // touch is enabled again.
            teamer.MoveTo(_panel.animationLight[index].transform.localPosition, false, () =>
            {
                _panel.HighLight(_panel.animationLight[index]);
                _panel.EnableTouch(); }, false);

            // Icons after the inserted one move to the slots that match their new indices.
            for (int i = index + 1; i < _teamers.Count; i++)
            {
                _teamers[i].MoveTo(_panel.animationLight[i].transform.localPosition, false, null, false);
            }
        }
        else if (teamerDatas.Count < _teamers.Count)
        {
            // The first icon whose hero has left the team is taken out of the list before it
            // animates, so later icons shift down one index.
            int index = _teamers.FindIndex(t => !teamerDatas.Exists(h => h == t.hero));
            TeamerItem teamer = _teamers[index];
            _teamers.RemoveAt(index);
            _panel.DisableTouch();
            switch (teamer.hero.queue / 10000)
            {
                case 1:
                    _RemoveTeamer(teamer, _panel.firstPhalanx);
                    break;
                case 2:
                    _RemoveTeamer(teamer, _panel.secondPhalanx);
                    break;
                case 3:
                    _RemoveTeamer(teamer, _panel.thirdPhalanx);
                    break;
                default:
                    Log.Debug("Remove没有找到该英雄的所在列表" + teamer.hero.name + ":" + teamer.hero.queue);
                    break;
            }


            // The remaining icons, from the removed index onward, slide into the slots for their
            // new indices.
            for (int i = index; i < _teamers.Count; i++)
            {
                _teamers[i].MoveTo(_panel.animationLight[i].transform.localPosition, false, null, false);
            }
        }
    }

    /// <summary>
    /// After a guild team switch, the icon list is resized to the new team's count by adding pooled
    /// icons at the end or recycling from the end. Then every icon is refilled and snapped to its
    /// slot without animation. Example: 3 icons and a new team of 1 recycles the last two, removes
    /// them, and updates icon 0.
    /// </summary>
    private void _ChangeTeamers()
    {
        List<HeroData> teamerDatas = proxy.team;
        if (teamerDatas.Count > _teamers.Count)
        {
            for (int i = 0, count = teamerDatas.Count - _teamers.Count; i < count; i++)
            {
                GameObject fi = Pool.Get("GUI_MoveIcon", _teamerPanel.transform);
                TeamerItem teamer = Pool.GetComponent<TeamerItem>(fi);
                _teamers.Add(teamer);
            }
        }
        else if (teamerDatas.Count < _teamers.Count)
        {
            int count = _teamers.Count - teamerDatas.Count;
            for (int i = 0; i < count; i++)
            {
                // All surplus icons are recycled before the RemoveAt loop runs, so the indices
                // used here still point at the right items.
                Pool.Recycle(_teamers[_teamers.Count - 1 - i].gameObject);
            }
            for (int i = 0; i < count; i++)
            {
                _teamers.RemoveAt(_teamers.Count - 1);
            }
        }
        for (int i = 0; i < _teamers.Count; i++)
        {
            _teamers[i].UpdateContent(teamerDatas[i]);
            _teamers[i].transform.position = _panel.animationLight[i].transform.position;
        }
    }

    /// <summary>
    /// Empties the icon list but keeps _teamerPanel, so later joins add icons to the same
    /// container.
    /// </summary>
    private void _ResetTeamers()
    {
        for (int i = 0; i < _teamers.Count; i++)
        {
            Pool.Recycle(_teamers[i].gameObject);
        }
        _teamers.RemoveRange(0, _teamers.Count);
        _panel.UpdateContent();
    }

    private void _RemoveTeamer(TeamerItem teamer, AsynPhalanx phalanx)
    {
        // If the hero has an item in that column, the icon flies back to it; otherwise it moves to
        // Vector3.zero. Either path enables touch again when the move completes.
        GameObject fi = phalanx.items.Find(item => item.GetComponent<FormationItem>().data == teamer.hero);
        if (fi != null)
        {
            teamer.MoveTo(phalanx.items.Find(item => item.GetComponent<FormationItem>().data == teamer.hero).transform.position, true, _panel.EnableTouch, true);
        }
        else
        {
            teamer.MoveTo(Vector3.zero, true, _panel.EnableTouch, false);
        }
    }
}
