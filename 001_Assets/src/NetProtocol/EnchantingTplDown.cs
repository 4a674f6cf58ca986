/*
 * One enchanting-table row received under 16001: an equipment grade and its costs and rates.
 */
namespace NetProtocol
{
    // 16001 附魔表的一行
    public class EnchantingTplDown
    {
        public int equip_grade;
        public string enchanting_exp;
        public int enchanting_cost;
        public int convert_rate;
        public int diamond_cost;
    }
}
