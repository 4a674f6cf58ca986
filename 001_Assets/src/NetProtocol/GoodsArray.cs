/*
 * goodsNum is an unsigned 16-bit count, so a slot holds 0 to 65535.
 */
namespace NetProtocol
{
    // 背包里的一格: 物品id和数量
    public class GoodsArray
    {
        public int goodsId;
        public ushort goodsNum;
    }
}
