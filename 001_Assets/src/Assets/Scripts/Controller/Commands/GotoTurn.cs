/*
 * Routes two notifications to BookProxy navigation and does nothing when the body is null.
 * GOTO_TURN_CONTENT expects an object array holding a turn id and a BattlePanel.IsShowAgain value.
 * TASK_GOTO_PVE expects an int.
 */
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class GotoTurn : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        var bookProxy = Facade.RetrieveProxy(BookProxy.NAME) as BookProxy;
        if (notification.Body != null)
            switch (notification.Name)
            {
                case "GOTO_TURN_CONTENT":

                    object[] ary = (object[])notification.Body;
                    //设置通关记录地图的续战入口
                    bookProxy.GotoTurn((int)ary[0], true, false, (BattlePanel.IsShowAgain)ary[1]);
                    // The proxy's type is taken from the turn's config after navigating, so it
                    // matches the turn just opened.
                    bookProxy.type = BookManager.instance.GetBookTurn((int)ary[0]).type;
                    break;

                case "TASK_GOTO_PVE":
                    UnityEngine.Debug.Log("TaskGoTo Pve");
                    // 1 opens normal copies, 2 opens elite copies, and any other value opens
                    // activity copies. Each branch records the same type on the proxy.
                    if ((int)notification.Body == 1)
                    {
                        bookProxy.GotoCopy(DotaType.Normal);
                        bookProxy.type = DotaType.Normal;
                    }
                    else if ((int)notification.Body == 2)
                    {
                        bookProxy.GotoCopy(DotaType.Elite);
                        bookProxy.type = DotaType.Elite;
                    }
                    else
                    {
                        bookProxy.GotoCopy(DotaType.Activity);
                        bookProxy.type = DotaType.Activity;
                    }
                    break;
            }
    }
}
