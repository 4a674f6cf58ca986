/*
 * A command that reads an object[] notification body and checks whether its first element, as
 * MutualDotaData, has type DotaType.PVP.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Managers;
using com.BelleNix.Chat;
using com.BelleNix.Game;
using NetProtocol;
using com.BelleNix.Model;
namespace com.BelleNix{
/// <summary>
/// Chat exit cmd. 外域地图退出地下城战斗
/// </summary>
public class ExitChatCmd : SimpleCommand {
    public ExitChatCmd():base() {
    }

    public override void Execute(INotification notification) {
        // A null body or an empty array throws before the type check is reached.
        object[] datas = notification.Body as object[];
        MutualDotaData data = datas[0] as MutualDotaData;
        if (data.type == DotaType.PVP) {
        }
    }


}
}
