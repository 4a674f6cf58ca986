/*
 * Both the table name and its version arrive as strings, one row per table.
 */
namespace NetProtocol
{
    // 16000 每张配置表在服务器上的版本
    public class UpdateTplDown
    {
        public string tplName;
        public string tplVersion;
    }
}
