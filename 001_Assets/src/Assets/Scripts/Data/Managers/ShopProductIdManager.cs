/*
 * Reads the product id table through Resourcer once at Init into a dictionary from commodity id to
 * product id, which GetProductId then serves. When two rows share a commodity_id, the later row
 * wins.
 */
using System.Collections.Generic;
using Basic.Managers;

// The billing service's product id of each diamond recharge commodity, from the product id table.
public class ShopProductIdManager : IManager
{
    private const string _TPL_NAME = "client_data_product_id";

    // 表的一行
    [System.Serializable]
    public class ProductIdItem
    {
        public int commodity_id;
        public string product_id;
    }

    private static ShopProductIdManager _instance = new ShopProductIdManager();
    public static ShopProductIdManager instance
    {
        get { return _instance; }
    }

    private Dictionary<int, string> _productIds = new Dictionary<int, string>();

    public void Init()
    {
        _productIds = new Dictionary<int, string>();
        foreach (ProductIdItem item in Resourcer.GetTPL<ProductIdItem>(_TPL_NAME))
        {
            // Indexer assignment rather than Add, so a duplicate id overwrites the earlier one
            // instead of throwing.
            _productIds[item.commodity_id] = item.product_id;
        }
    }

    public void Clear()
    {
        _productIds.Clear();
    }

    // 充值商品在计费服务中的商品id, 没有时为 null
    public string GetProductId(int commodityId)
    {
        string id;
        return _productIds.TryGetValue(commodityId, out id) ? id : null;
    }
}
