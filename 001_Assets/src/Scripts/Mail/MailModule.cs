/*
 * Registers the mail mediator, proxy and read commands with the facade on start and removes them
 * on dispose. READ_MAIL and READ_ALL_MAIL both map to CmdReadMail, which branches on the
 * notification name.
 */
using UnityEngine;
using PureMVC.Patterns;
using Basic.Managers;
using Basic.ResourceLibrary;
using Basic.Managers.Helper;
using PureMVC.Interfaces;
using Basic;

public class MailModule : BaseModule
{
    public MailModule() : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterMediator(new MailMediator());
        facade.RegisterProxy(new MailProxy());
        facade.RegisterCommand(MailNotes.READ_MAIL, typeof(CmdReadMail));
        facade.RegisterCommand(MailNotes.READ_ALL_MAIL, typeof(CmdReadMail));
    }
    protected override void _Dispose()
    {
        facade.RemoveProxy(MailProxy.NAME);
        facade.RemoveMediator(MailMediator.NAME);
        facade.RemoveCommand(MailNotes.READ_MAIL);
        facade.RemoveCommand(MailNotes.READ_ALL_MAIL);
    }


}
