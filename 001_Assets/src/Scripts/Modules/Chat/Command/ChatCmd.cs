/*
 * Runs on SHARE_REWARD. It casts a non-null body to Get_msgDown, which throws for other types, and
 * passes it to ChatProxy.ShareReward; a null body does nothing.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace com.BelleNix.Chat{
/// <summary>
/// Chat cmd.
/// </summary>
public class ChatCmd : SimpleCommand {
    public ChatCmd():base() {
    }

    public override void Execute(INotification notification) {
        ChatProxy chatProxy = (Facade.RetrieveProxy(ChatProxy.NAME) as ChatProxy);
        if (notification.Body != null) {
            NetProtocol.Get_msgDown data = (NetProtocol.Get_msgDown)notification.Body;
            chatProxy.ShareReward(data);
        }
    }
}
}
