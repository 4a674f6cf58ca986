/*
 * Opens, refreshes and closes the expedition UI panels in answer to PureMVC notifications, most of
 * them sent by the proxy and the fight command. Each panel is held in a field. A SHOW note builds
 * it from Pool.GetUI only when the field is null, and the matching HIDE note calls ToClosePanel
 * and nulls the field, so the next SHOW builds a fresh panel. UPDATE and position notes act only
 * on a panel that is already open, and leaving an expedition battle reopens the main panel.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

public class ExpeditionMediator : Mediator {

    public static string NAME = "ExpeditionMediator";

    private ExpeditionPanel _expeditionPanel;
    private ExpeditionRewardRulePanel _expeditionRewardRulePanel;
    private ExpeditionRewardPanel _expeditionRewardPanel;
    private ExpeditionOtherHeroTeamPanel _expeditionOtherHeroTeamPanel;
    private ExpeditionGetRewardPanel _expeditionGetRewardPanel; 


    public ExpeditionMediator() : base(NAME) {

    }

    /// <summary>
    /// 获取数据代理；
    /// </summary>
    public ExpeditionProxy proxy {
        get {
            // Looked up from the facade on every access rather than cached.
            return Facade.RetrieveProxy(ExpeditionProxy.NAME) as ExpeditionProxy;
        }
    }

    public override void OnRegister() {
        base.OnRegister();
    }


    public override void OnRemove() {
        // Only drops the references; the panels are not closed here.
        _expeditionPanel = null;
        _expeditionRewardRulePanel = null;
        _expeditionRewardPanel = null;
        _expeditionOtherHeroTeamPanel = null;
    }

    /// <summary>
    /// Every name handled in HandleNotification must appear here, or the facade will not deliver
    /// it.
    /// </summary>
    public override IList<string> ListNotificationInterests() {
        IList<string> list = new List<string>();
        list.Add(ExpeditionNote.SHOW_EXPEDITION_PANEL);
        list.Add(ExpeditionNote.HIDE_EXPEDITION_PANEL);
        list.Add(ExpeditionNote.UPDATE_EXPEDITION_PANEL);
        list.Add(ExpeditionNote.SHOW_EXPEDTION_REWARD_RULE_PANEL);
        list.Add(ExpeditionNote.HIDE_EXPEDTION_REWARD_RELE_PANEL);
        list.Add(ExpeditionNote.SHOW_EXPEDITION_REWARD_PANEL);
        list.Add(ExpeditionNote.HIDE_EXPEDITION_REWARD_PANEL);
        list.Add(ExpeditionNote.SHOW_EXPEDITION_OTHER_TEAMDATA_PANEL);
        list.Add(ExpeditionNote.HIDE_EXPEDITION_OTHER_TEAMDATA_PANEL);
        list.Add(ExpeditionNote.SHOW_GET_EXPEDITION_REWARD_PANEL);
        list.Add(ExpeditionNote.HIDE_GET_EXPEDITION_REWARD_PANEL);
        list.Add(ExpeditionNote.RESET_EXPEDITIONPANEL_POS);
        // Raw string sent when a battle exits; its body is read as object[] below.
        list.Add("EXTERNAL_EXIT_DOTA");

        return list;
    }

    public override void HandleNotification(INotification notification) {
        switch(notification.Name) {

            case ExpeditionNote.SHOW_EXPEDITION_PANEL:
                // A repeated SHOW while the panel is open does nothing, so no second copy is
                // created.
                if (_expeditionPanel == null) {
                    _expeditionPanel = Pool.GetUI("GUI_ExpeditionPanel").GetComponent<ExpeditionPanel>();
                }
                break;

            case ExpeditionNote.HIDE_EXPEDITION_PANEL:
                if(_expeditionPanel != null) {
                    // The field is cleared after closing so that UPDATE and RESET notes no longer
                    // reach the closed panel.
                    _expeditionPanel.ToClosePanel();
                    _expeditionPanel = null;
                }
                break;

            case ExpeditionNote.UPDATE_EXPEDITION_PANEL:
                if(_expeditionPanel != null) {
                    
                    // Ignored while the main panel is closed; the proxy sends this after each
                    // successful 26000 or 26001 reply.
                    _expeditionPanel.UpdateExpeditionPanel();
                }
                break;
            case ExpeditionNote.SHOW_EXPEDTION_REWARD_RULE_PANEL:
                if (_expeditionRewardRulePanel == null) {
                    _expeditionRewardRulePanel = Pool.GetUI("GUI_ExpeditionRewardRulePanel").GetComponent<ExpeditionRewardRulePanel>();
                }
                break;
            case ExpeditionNote.HIDE_EXPEDTION_REWARD_RELE_PANEL:
                if(_expeditionRewardRulePanel != null) {
                    _expeditionRewardRulePanel.ToClosePanel();
                    _expeditionRewardRulePanel = null;
                }
                break;
            case ExpeditionNote.SHOW_EXPEDITION_REWARD_PANEL:
                if(_expeditionRewardPanel == null) {
                    _expeditionRewardPanel = Pool.GetUI("GUI_ExpeditionRewardPanel").GetComponent<ExpeditionRewardPanel>();
                    // Unlike the main panel, these panels fill in their contents right after they
                    // are created, and only on the first show.
                    _expeditionRewardPanel.UpdateExpeditionRewardPanel();
                }
                break;
            case ExpeditionNote.HIDE_EXPEDITION_REWARD_PANEL:
                if(_expeditionRewardPanel != null) {
                    _expeditionRewardPanel.ToClosePanel();
                    _expeditionRewardPanel = null;
                }
                break;
            case ExpeditionNote.SHOW_EXPEDITION_OTHER_TEAMDATA_PANEL:
                if(_expeditionOtherHeroTeamPanel == null) {
                    _expeditionOtherHeroTeamPanel = Pool.GetUI("GUI_ExpeditionOtherTeamPanel").GetComponent<ExpeditionOtherHeroTeamPanel>();
                    _expeditionOtherHeroTeamPanel.UpdateExpeditionOtherHeroTeamPanel();
                }
                break;
            case ExpeditionNote.HIDE_EXPEDITION_OTHER_TEAMDATA_PANEL:
                if(_expeditionOtherHeroTeamPanel != null) {
                    _expeditionOtherHeroTeamPanel.ToClosePanel();
                    _expeditionOtherHeroTeamPanel = null;
                }
                break;
            case "EXTERNAL_EXIT_DOTA":
                // Body must be an object[] whose first element is the MutualDotaData the battle
                // ran with; battles of any other DotaType are ignored here.
                object[] datas = notification.Body as object[];
                MutualDotaData data1 = datas[0] as MutualDotaData;

                if(data1.type == DotaType.Expedition) {
                    // Reopens the main panel through the same SHOW note instead of building it
                    // directly, then switches the camera to StageViewAll.
                    SendNotification(ExpeditionNote.SHOW_EXPEDITION_PANEL);
                    CameraControl.instance.Change(CameraData.Type.StageViewAll);
                }
                break;
            case ExpeditionNote.SHOW_GET_EXPEDITION_REWARD_PANEL:
                if (_expeditionGetRewardPanel == null) {
                    _expeditionGetRewardPanel = Pool.GetUI("GUI_ExpeditionGetRewardPanel").GetComponent<ExpeditionGetRewardPanel>();
                    // The proxy sends this after it has sorted the 26006 reward reply.
                    _expeditionGetRewardPanel.UpdateExpeditionGetRewardPanel();
                }
                break;
            case ExpeditionNote.HIDE_GET_EXPEDITION_REWARD_PANEL:
                if (_expeditionGetRewardPanel != null) {
                    _expeditionGetRewardPanel.ToClosePanel();
                    _expeditionGetRewardPanel = null;
                }
                break;
            case ExpeditionNote.RESET_EXPEDITIONPANEL_POS:
                if (_expeditionPanel != null) {
                    // The proxy sends this after a successful 26002 reset reply.
                    _expeditionPanel.ResetPanelPosition();
                }
                break;
            default:
                break;
        }
    }
}
