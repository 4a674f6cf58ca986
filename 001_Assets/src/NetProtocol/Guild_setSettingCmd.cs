using Basic.Net.Protocol;

namespace NetProtocol
{
    /// <summary>
    /// Neither a request body nor a reply type is declared for 30105.
    /// </summary>
    [Cmd(30105, null, "设置常用设置", true)]
    public class Guild_setSettingCmd : Command
    {

    }
}
