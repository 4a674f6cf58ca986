/*
 * Claims task rewards through TaskProxy.GetTask. GET_TASK sends its int body as a one-element
 * array, and GET_ALL_TASK sends every id in TaskManager's updateTask list.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
/// <summary>
/// 任务Cmd
/// 主要功能:
/// 请求单个任务的完成
/// 请求全部任务的完成
/// </summary>
public class TaskCmd : SimpleCommand {
    public TaskCmd() {

    }

    public override void Execute(INotification notification) {
        var proxy = Facade.RetrieveProxy(TaskProxy.NAME) as TaskProxy;
        //单个任务
        if (notification.Name == TaskNotes.GET_TASK) {
            proxy.GetTask(new int[] { (int)notification.Body });
        } else if (notification.Name == TaskNotes.GET_ALL_TASK) {//全部任务
            // The notification body is not read for the bulk claim.
            proxy.GetTask(TaskManager.instance.updateTask.ConvertAll(m => m.id).ToArray());
        }
    }
}
