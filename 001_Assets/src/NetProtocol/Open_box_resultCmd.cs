/*
 * Binds command 15538, the box-opening result, to OpenBoxResultDown, an array of GoodsSpec
 * results.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    // 15538 开宝箱的结果
    [Cmd(15538, typeof(OpenBoxResultDown), "开宝箱的结果", true)]
    public class Open_box_resultCmd : Command
    {
    }

    public class OpenBoxResultDown
    {
        public GoodsSpec[] results;
    }
}
