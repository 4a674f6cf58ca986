namespace NetProtocol
{
/// <summary>
/// 10005  拉取隐藏模块
/// </summary>
    public class HideModuleDown
    {
	    /// <summary>
	    /// Payload of HideModuleCmd, id 10005. Elements are bytes, so each is 0 to 255.
	    /// </summary>
	    public byte[] updateModuleArray;
    }
}
