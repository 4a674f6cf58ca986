/*
 * Defines the reply types for login. LoginCmd maps 10000 to a PlayerBaseData array, and
 * LoginQzoneCmd maps 10009 to a PlayerQzoneData array, whose first five fields repeat those of
 * PlayerBaseData in the same order.
 */
namespace NetProtocol
{
/// <summary>
/// 10000  登陆返回
/// </summary>
    public class PlayerBaseData
    {
        public long id;
        public byte state;
        public byte level;
        public short sn;
        public string name;
    }
    public class PlayerQzoneData
    {
        public long id;
        public byte state;
        public byte level;
        public short sn;
        public string name;
        public short ret;
        public string msg;
        public string nickname;
        public string gender;
        public string figureurl;
        public byte is_yellow_vip;
        public byte is_yellow_year_vip;
        public byte yellow_vip_level;
        public byte is_yellow_high_vip;
        public byte is_blue_vip;
        public byte is_blue_year_vip;
        public byte blue_vip_level;
        public byte is_super_blue_vip;
    }
}
