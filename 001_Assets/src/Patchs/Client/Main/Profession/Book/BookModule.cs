/*
 * Loads the book feature as an additional module. _Start unloads unused assets, registers
 * BookProxy and BookMediator, and maps several notes to their commands; _Dispose removes each of
 * these registrations and unloads assets again. The static EnterIn adds the module when it is
 * missing, or reuses the proxy's current chapter when it is already loaded, and can then ask the
 * mediator to show the book again.
 */
using UnityEngine;
using PureMVC.Interfaces;
using Basic.Managers;
using Basic.Managers.Helper;


public class BookModule : BaseModule
{
    /// <summary>
    /// 利用基类自动加载资源功能
    /// </summary>
    public BookModule()
        : base(null)
    {

    }

    protected override void _Start()
    {
        Resources.UnloadUnusedAssets();

        // The proxy is registered before the mediator, so the mediator's proxy getter resolves as
        // soon as the mediator starts handling notes.
        facade.RegisterProxy(new BookProxy());
        facade.RegisterMediator(new BookMediator());

        // Three notes share CmdPageBook; that command acts only on GET_NEXT_CHAPTER and
        // GET_PRE_CHAPTER.
        facade.RegisterCommand(BookNotes.BOOK_PAGED, typeof(CmdPageBook));
        facade.RegisterCommand(BookNotes.GET_NEXT_CHAPTER, typeof(CmdPageBook));
        facade.RegisterCommand(BookNotes.GET_PRE_CHAPTER, typeof(CmdPageBook));
        facade.RegisterCommand(BookNotes.BOOK_GOTO_CONTENT, typeof(CmdGotoContent));
        facade.RegisterCommand(BookNotes.BOOK_ENTER_COPY_FIGHT, typeof(EnterCopyFightCmd));
        facade.RegisterCommand("EXTERNAL_EXIT_DOTA", typeof(ExitCopyFightCmd));
        facade.RegisterCommand(BookNotes.BOOK_WIPE_COPY, typeof(WipeCopyCmd));
        // Two different note names both run the GotoTurn command.
        facade.RegisterCommand("TASK_GOTO_PVE", typeof(GotoTurn));
        facade.RegisterCommand("GOTO_TURN_CONTENT", typeof(GotoTurn));
    }

    /// <summary>
    /// 退出module的时候执行
    /// </summary>
    protected override void _Dispose()
    {
        // Each registration made in _Start has a matching removal in this method.
        facade.RemoveMediator(BookMediator.NAME);
        facade.RemoveProxy(BookProxy.NAME);

        facade.RemoveCommand(BookNotes.BOOK_PAGED);
        facade.RemoveCommand(BookNotes.GET_NEXT_CHAPTER);
        facade.RemoveCommand(BookNotes.GET_PRE_CHAPTER);
        facade.RemoveCommand(BookNotes.BOOK_GOTO_CONTENT);
        facade.RemoveCommand(BookNotes.BOOK_ENTER_COPY_FIGHT);
        facade.RemoveCommand("EXTERNAL_EXIT_DOTA");
        facade.RemoveCommand(BookNotes.BOOK_WIPE_COPY);
        facade.RemoveCommand("TASK_GOTO_PVE");
        facade.RemoveCommand("GOTO_TURN_CONTENT");

        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// 进入冒险界面
    /// </summary>
    /// <param name="isAgainModel">是否是再次显示战斗状态,客户端不做记录</param>
    public static void EnterIn(bool isAgainModel)
    {
        bool isAdded = Basic.Managers.ModuleManager.instance.ExistAdditionalModule(typeof(BookModule));
        Config.BookChapter chapter = null;
        // The proxy is used only when the module already exists; for a new module it is fetched
        // before AddAdditionalModule, so it can be null here.
        BookProxy bookProxy = facade.RetrieveProxy(BookProxy.NAME) as BookProxy;

        if (isAdded)
        {
            //再次显示上次主战斗界面pve关卡
            chapter = bookProxy.currentChapter;
        }
        else
        {
            Basic.Managers.ModuleManager.instance.AddAdditionalModule(typeof(BookModule), null);
        }

        if (isAgainModel)
        {
            // The chapter is non-null only when the module was already loaded, which lets the
            // mediator return to that chapter when the battle panel is hidden.
            facade.SendNotification(BookNotes.SHOW_BOOK_AGAIN, chapter);
        }
    }
}
