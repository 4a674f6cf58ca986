/// <summary>
/// 请求打包发送，所需要的数据实体
/// </summary>
public class CommandData
{
    /// <summary>
    /// 协议口令
    /// </summary>
    public int code;

    /// <summary>
    /// 与服务器交互的数据
    /// </summary>
    public object data;

    /// <summary>
    /// Stores both values exactly as given. data may be null.
    /// </summary>
    public CommandData(int code, object data)
    {
        this.code = code;
        this.data = data;
    }
}
