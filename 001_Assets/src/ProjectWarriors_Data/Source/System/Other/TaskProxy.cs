/*
 * Claims task rewards over protocol 31002 and shows the outcome. GetTask(int[]) sends the ids. The
 * listener added in OnRegister shows a reward popup on error code 0 and a "not finished" alert
 * otherwise. It also relays TaskManager's UPDATE_TASK event as a notification so the mediator can
 * redraw. The proxy also holds startType, which GotoCmd writes, and isStart, which SetIsStart
 * resets to 0.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
/// <summary>
/// 任务代理
/// 主要功能:
/// 领取任务奖励
/// </summary>
public class TaskProxy : Proxy {
    public static new string NAME = "TaskProxy";
    /// <summary>
    /// Extra rewards added to the popup on success; they are read when the reply arrives, so they
    /// must be set before then.
    /// </summary>
    public List<KeyValuePair<int, int>> awardList;
    /// <summary>
    /// Text appended after the "finish" string in the popup title.
    /// </summary>
    public string name = string.Empty;
    public int heroWakeUpTaskId;
    public GotoCmd.Type startType;
    public int isStart;
    public TaskProxy()
        : base(NAME) {

    }

    public override void OnRegister() {
        // The same protocol id and handler are removed in OnRemove.
        ProtocolManager.instance.AddProtocolListent<PtAction<Ling_achievementDown[]>>(31002, _OnGetTaskComplete);
        EventManager.AddListener<System.Action>(TaskManager.instance, "UPDATE_TASK", _OnUpdateTask);
    }

    void _OnUpdateTask() {
        SendNotification(TaskNotes.UPDATE_TASK);
    }

    void _OnGetTaskComplete(int errCode, Ling_achievementDown[] down) {
        switch (errCode) {
            case 0:
                List<KeyValuePair<int, int>> items = new List<KeyValuePair<int, int>>();
                foreach (var i in down) {
                    items.Add(new KeyValuePair<int, int>(i.goods_id, i.num));
                }
                // The server's goods come first in the popup and awardList entries follow. For
                // example, 2 server items plus 1 extra give 3 cells.
                foreach (var j in awardList) {
                    items.Add(j);
                }
                AlertPanel alert = Pool.GetUI("GUI_AlertPanel").GetComponent<AlertPanel>();
                alert.SetAlertInfo(OTManager.Get("finish") + name, items);
                break;
            default:
                SendNotification("SHOW_ALERT", OTManager.Get("task_not_finish"));
                break;
        }
        // Cleared after every reply, success or error, so the next claim does not reuse this
        // title.
        name = string.Empty;
    }

    public void SetIsStart() {
        isStart = 0;
    }
    #region 领奖
    /// <summary>
    /// 领取任务
    /// </summary>
    /// <param name="aid">id</param>
    public void GetTask(int[] aid) {
        ProtocolManager.Send(31002, new Ling_achievementUp() { id = aid });
    }
    /// <summary>
    /// 获取任务
    /// </summary>
    /// <returns>The task.</returns>
    /// <param name="type">Type.</param>
    public List<Tasklist> GetTask(int type) {
        // Returns a new list of task templates whose type equals the argument; a type that matches
        // nothing gives an empty list.
        return new List<Tasklist>(TPLManager.instance.taskTplItems).FindAll(e => e.type == type);
    }

    #endregion
    public override void OnRemove() {
        ProtocolManager.instance.RemoveProtocolListent<PtAction<Ling_achievementDown[]>>(31002, _OnGetTaskComplete);
        // Detaches the event with the same name and method that OnRegister added.
        EventManager.instance.RemoveEventListener<System.Action>(TaskManager.instance, "UPDATE_TASK", _OnUpdateTask);
    }

}
