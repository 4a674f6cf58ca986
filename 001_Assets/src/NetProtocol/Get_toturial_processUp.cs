namespace NetProtocol
{
    // 33001 获取引导进度的请求: 无内容
    public class Get_toturial_processUp
    {
    }
}
