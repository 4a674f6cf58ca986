using PureMVC.Interfaces;
using PureMVC.Patterns;

// A panel that a task's goto opened is closed (body: its GotoCmd.Type): back to the task list it came from.
public class ExitPanel : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        TaskProxy proxy = Facade.RetrieveProxy(TaskProxy.NAME) as TaskProxy;
        if (proxy == null || proxy.isStart == 0 || notification.Body == null || (GotoCmd.Type)notification.Body != proxy.startType)
        {
            return;
        }
        int taskType = proxy.isStart;
        proxy.SetIsStart();
        SendNotification(TaskNotes.SHOW_TASK_PANEL, taskType);
    }
}
