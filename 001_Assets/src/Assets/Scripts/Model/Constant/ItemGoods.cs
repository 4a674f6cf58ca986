/*
 * Wraps one inventory entry read from a network GoodsArray together with its looked-up
 * GoodsEntity, giving the backpack and lottery panels an id, a count, a usable flag and a
 * GoodsType that mirrors the entity's integer type.
 */
using NetProtocol;

public class ItemGoods
{
    public enum GoodsType : int
    {
        ALL = 0,
        MATERIALS,
        CONSUMABLE,
        CHIPS,
        GARBAGE,
        NON_GOODS,
        HERO,
        EQUIPMENTS,
        GOODS_TYPE_QTE,
        GOODS_TYPE_BUFF,
        GOODS_TYPE_PACKAGE,
        GOODS_TYPE_VIRTUAL_PACKAGE,
        GOODS_TYPE_PLAYER_FRAME, //玩家头像框
    }

    public int goodsId;
    public ushort num;
    public GoodsEntity goodsEntity;
    public bool canUse = false;
    public GoodsType goodsType;

    public ItemGoods() { }

    /// <summary>
    /// Copies id and count, then asks ItemManager for the entity. If no entity is found, canUse and
    /// goodsType keep their prior values, which on a new object are false and ALL (0).
    /// </summary>
    public void PackagingGoods(GoodsArray goods)
    {
        goodsId = goods.goodsId;
        num = goods.goodsNum;

        goodsEntity = ItemManager.instance.GetGoodsEntity(goodsId);
        if (null != goodsEntity)
        {
            canUse = goodsEntity.event_id != 0;
            goodsType = (GoodsType)goodsEntity.type;
        }
        else
        {
            Log.Debug("itemGoods里商品为空"+goodsId);
        }

    }
}
