/*
 * Declares command 15537, equipment enchanting, with null in place of a reply type;
 * EnchantingEquipUp names a hero and slot and lists materials as item id and count pairs.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    // 15537 装备附魔
    [Cmd(15537, null, "装备附魔", true)]
    public class Equip_enchantingCmd : Command
    {
    }

    public class EnchantingEquipUp
    {
        public byte type;
        public int heroTplId;
        public byte equipPos;
        public EnchantingMaterial[] materials;
    }

    public class EnchantingMaterial
    {
        public int itemId;
        public int itemCount;
    }
}
