/*
 * A chat module whose _Start registers the chat mediator, proxy and SHARE_REWARD command with the
 * facade, and whose _Dispose removes the same three by name.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Managers;
using Basic.Managers.Helper;

namespace com.BelleNix.Chat{
/// <summary>
/// Chat moudule.
/// </summary>
public class ChatMoudule : BaseModule {
    #region override 方法
    public ChatMoudule():base(null) {
    }

    protected override void _Start() {
        facade.RegisterMediator(new ChatMediator());
        facade.RegisterProxy(new ChatProxy());
        // The command is registered by type, so PureMVC creates a new ChatCmd for each
        // SHARE_REWARD notification.
        facade.RegisterCommand(ChatNotes.SHARE_REWARD, typeof(ChatCmd));
    }

    protected override void _Dispose() {
        facade.RemoveMediator(ChatMediator.NAME);
        facade.RemoveProxy(ChatProxy.NAME);
        facade.RemoveCommand(ChatNotes.SHARE_REWARD);
    }
    #endregion
}
}
