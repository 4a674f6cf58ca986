/*
 * Gives five PackageType numbers of the login flow, from platform login to the server list, names
 * in PtType.
 */
namespace NetProtocol
{
    // 登录流程的协议号
    public enum PtType
    {
        PlatformLogin = PackageType.PLATFORM_LOGIN,
        CreateRole = PackageType.CREATE_ROLE,
        EnterGame = PackageType.ENTER_GAME,
        QzonePlatformLogin = PackageType.DORVEVIA_QZONE_LOGIN,
        PlatformLoginServerList = PackageType.GET_SERVER_LIST,
    }
}
