/*
 * Moves the book one chapter forward or back. It switches on the notification's Name, so
 * GET_NEXT_CHAPTER and GET_PRE_CHAPTER page the proxy, and BOOK_PAGED, although registered to this
 * command, falls through to do nothing.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class CmdPageBook : SimpleCommand
{
    public CmdPageBook(): base()
    {

    }

    public override void Execute(INotification notification)
    {
        BookProxy proxy = Facade.RetrieveProxy(BookProxy.NAME) as BookProxy;

        switch (notification.Name)
        {
            case BookNotes.GET_NEXT_CHAPTER:
                proxy.PageNext();
                break;

            case BookNotes.GET_PRE_CHAPTER:
                proxy.PagePre();
                break;

            default:
                break;
        }
    }
}
