// 钻石兑换体力: 第几次兑换
[System.Serializable]
public class PhyStrengthExchangeItem
{
    /// <summary>
    /// The row's VIP figure, then stamina gained and diamonds paid.
    /// </summary>
    public int vip;
    public int phy_strength;
    public int diamond;
}
