using NetProtocol;

// Protocol codes that the hall names by their request or reply.
public enum ProtocolType
{
    UpdatePlayerDate_L = PackageType.UPDATE_PLAYER_INFO_LONG,
    RequestShopTime = PackageType.GET_SHOP_TIME,
    /// <summary>
    /// Up and Down share one code, so ToString may give either name.
    /// </summary>
    Guild_fight_infoUp = PackageType.GUILD_FIGHT_INFO,
    Guild_fight_infoDown = PackageType.GUILD_FIGHT_INFO
}
