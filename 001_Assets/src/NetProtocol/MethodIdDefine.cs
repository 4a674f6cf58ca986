/*
 * Maps the three tutorial protocols onto PackageType values; since each pair shares a value,
 * turning a value back into its name cannot tell request from reply.
 */
namespace NetProtocol
{
    // 新手引导的协议号: 请求和返回用同一个号
    public enum MethodIdDefine
    {
        TOTURIAL_PROCESS_CMD_C2S = PackageType.GET_TOTURIAL_PROCESS,
        TOTURIAL_PROCESS_CMD_S2C = PackageType.GET_TOTURIAL_PROCESS,
        COMPLETE_TOTURIAL_CMD_C2S = PackageType.COMPLETE_TOTURIAL,
        COMPLETE_TOTURIAL_CMD_S2C = PackageType.COMPLETE_TOTURIAL,
        COVER_TOTURIAL_CMD_C2S = PackageType.COVER_TOTURIAL,
        COVER_TOTURIAL_CMD_S2C = PackageType.COVER_TOTURIAL,
    }
}
