/*
 * Owns at most one task panel. SHOW_TASK_PANEL takes the panel from the UI pool on first use and
 * draws it for the int task type in the body. HIDE_TASK_PANEL recycles the panel and drops the
 * reference. UPDATE_TASK redraws the panel with the last shown type and does nothing while no
 * panel is open.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using System.Collections.Generic;
using Basic.Managers;
/// <summary>
/// 任务Mediator
/// 主要功能:
/// 通知TaskModule面板显示
/// 通知TaskModule显示模块面板
/// 模块面板
/// </summary>
public class TaskMediator : Mediator {
    public static new string NAME = "TaskMediator";
    /// <summary>
    /// 任务主界面
    /// </summary>
    private TaskPanel _taskPanel;
    /// <summary>
    /// Remembers the type from the last SHOW_TASK_PANEL, because UPDATE_TASK carries no body.
    /// </summary>
    private int type;
    public TaskMediator() : base(NAME) {

    }


    public override void OnRegister() {
        base.OnRegister();
    }

    public override void OnRemove() {
        base.OnRemove();
    }

    /// <summary>
    /// Lists the notification interests.
    /// </summary>
    /// <returns>The notification interests.</returns>
    public override IList<string> ListNotificationInterests() {
        List<string> notification = new List<string>();
        notification.Add(TaskNotes.SHOW_TASK_PANEL);
        notification.Add(TaskNotes.HIDE_TASK_PANEL);
        notification.Add(TaskNotes.UPDATE_TASK);
        return notification;
    }
    public override void HandleNotification(INotification notification) {
        switch (notification.Name) {
            case TaskNotes.SHOW_TASK_PANEL:
                // A second show while the panel is open reuses it and only redraws with the new
                // type.
                if (_taskPanel == null) {
                    Log.Debug("=======>进入活动任务");
                    GameObject go = Pool.GetUI("GUI_TaskPanel");
                    _taskPanel = go.GetComponent<TaskPanel>();
                }
                // The body must be a boxed int, or the unboxing cast throws.
                type = (int)notification.Body;
                _taskPanel.UpdateTask(type);
                break;
            case TaskNotes.HIDE_TASK_PANEL:
                if (_taskPanel != null) {
                    Pool.Recycle(_taskPanel.gameObject);
                    // Clearing the reference makes the next show fetch a panel from the pool
                    // again.
                    _taskPanel = null;
                }
                break;
            case TaskNotes.UPDATE_TASK:
                if (_taskPanel != null) {
                    _taskPanel.UpdateTask(type);
                }
                break;
        }
    }
}
