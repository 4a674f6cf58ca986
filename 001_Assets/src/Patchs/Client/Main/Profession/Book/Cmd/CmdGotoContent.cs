/*
 * Handles BOOK_GOTO_CONTENT. The proxy method it calls depends on the notification's Type rather
 * than its Name, and the Body is passed on as a chapter or a turn; any other Type does nothing.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class CmdGotoContent : SimpleCommand
{

    public override void Execute(INotification notification)
    {
        BookProxy proxy = Facade.RetrieveProxy(BookProxy.NAME) as BookProxy;

        // The Type must be one of the BOOK_GOTO_CHAPTER_* constants; a Body of the wrong class
        // reaches the proxy as null.
        switch (notification.Type)
        {
            case BookNotes.BOOK_GOTO_CHAPTER_FIRST:
                proxy.GotoChapterFirstTurn(notification.Body as Config.BookChapter);
                break;

            case BookNotes.BOOK_GOTO_CHAPTER_TURN:
                proxy.GotoChapterCurrentTurn(notification.Body as Config.BookChapter);
                break;

            case BookNotes.BOOK_GOTO_CHAPTER_FIXED:
                proxy.GotoTurn(notification.Body as Config.BookTurn);
                break;

            default:
                break;
        }
    }
}
