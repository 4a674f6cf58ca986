// 钻石兑换铜钱: 第几次兑换
[System.Serializable]
public class CoinExchangeItem
{
    /// <summary>
    /// Diamonds paid for this exchange; coin below is what it gives.
    /// </summary>
    public int diamond;
    public int coin;
}
