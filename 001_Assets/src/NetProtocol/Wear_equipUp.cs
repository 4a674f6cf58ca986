/*
 * Sends a hero template id and an equipment slot byte, the same pair EnchantingEquipUp starts
 * with.
 */
namespace NetProtocol
{
    // 15536 穿装备: 英雄和装备位置
    public class Wear_equipUp
    {
        public int heroTplId;
        public byte equipPos;
    }
}
