/*
 * Holds the 10002 reply, which RoleListCmd maps to RoleList, an array of RoleInfo entries.
 */
namespace NetProtocol
{
/// <summary>
/// 10002  RoleList
/// </summary>
    public class RoleList
    {
        public RoleInfo[] roleInfo;
    }

    public class RoleInfo
    {
        public long id;
        public byte state;
        public byte college;
        public short professional;
        public byte sex;
        public byte level;
        public short sn;
        public string name;
    }

}
