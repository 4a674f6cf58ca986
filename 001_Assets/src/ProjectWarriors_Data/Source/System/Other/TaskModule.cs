/*
 * Registers the task proxy, the mediator and four commands with the facade when the module starts:
 * single claim, bulk claim, task jump and ExitPanel for TASK_HIDE_TARGET_PANEL. _Dispose removes
 * each of these by the same names.
 */
using UnityEngine;
using Basic.Managers;
using Basic.Managers.Helper;
/// <summary>
/// 任务Module
/// </summary>
public class TaskModule : BaseModule {
    public TaskModule() : base(null) {

    }

    protected override void _Start()
    {
        facade.RegisterProxy(new TaskProxy());
        facade.RegisterMediator(new TaskMediator());
        facade.RegisterCommand(TaskNotes.GET_TASK, typeof(TaskCmd));
        facade.RegisterCommand(TaskNotes.GET_ALL_TASK, typeof(TaskCmd));
        facade.RegisterCommand(TaskNotes.TASK_GOTO, typeof(GotoCmd));
        facade.RegisterCommand(TaskNotes.TASK_HIDE_TARGET_PANEL, typeof(ExitPanel));
    }

    protected override void _Dispose()
    {
        // In PureMVC, removing the proxy calls its OnRemove, which detaches the listeners added in
        // OnRegister.
        facade.RemoveProxy(TaskProxy.NAME);
        facade.RemoveMediator(TaskMediator.NAME);
        facade.RemoveCommand(TaskNotes.GET_TASK);
        facade.RemoveCommand(TaskNotes.GET_ALL_TASK);
        facade.RemoveCommand(TaskNotes.TASK_GOTO);
        facade.RemoveCommand(TaskNotes.TASK_HIDE_TARGET_PANEL);
    }
}
