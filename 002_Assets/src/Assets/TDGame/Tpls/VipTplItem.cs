// 每个VIP等级的特权
[System.Serializable]
public class VipTplItem
{
    /// <summary>
    /// Unity saves these fields by name in the table asset; a renamed field reads zero.
    /// </summary>
    public int vip_level;
    public int can_buy_skill;
    public int can_buy_coin_times;
    public int can_buy_phy_strength;
    public int can_wipe_ten_times;
    public int free_wipe_times;
    public int reset_elite_times;
    public int can_quick_enchanting;
    public int max_buy_pvp_times;
    public int can_cancel_pvp_cd_time;
    public int max_skill_pots;
    public int need_diamond;    // the VIP exp (diamonds recharged) that reaches this level
}
