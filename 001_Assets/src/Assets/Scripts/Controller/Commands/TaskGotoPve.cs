/*
 * Routes a PvE navigation notification whose body is an int list: the first entry picks the
 * destination kind, and the book proxy either jumps to a turn's chapter or opens the normal or
 * elite copy.
 */
using System.Collections.Generic;
using Config;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class TaskGotoPve : SimpleCommand
{
    public enum Type : int
    {
        Turn = 0,
        Common = 1,
        Elite = 2
    }

    public override void Execute(INotification notification)
    {
        var bookProxy = Facade.RetrieveProxy(BookProxy.NAME) as BookProxy;
        List<int> ids = notification.Body as List<int>;

        // A first entry outside these three values does nothing; Turn also needs a second entry
        // holding the turn id.
        switch ((Type)ids[0])
        {
            case Type.Turn:
                bookProxy.GotoChapterFirstTurn(BookManager.instance.GetBookTurn(ids[1]).chapter);

                break;

            case Type.Common:
                {
                    bookProxy.GotoCopy(DotaType.Normal);
                }
                break;

            case Type.Elite:
                {
                    bookProxy.GotoCopy(DotaType.Elite);
                }
                break;
        }
    }



}
