// Protocol codes that the hall names by their request or reply.
public enum ProtocolType
{
    UpdatePlayerDate_L = 13018,
    RequestShopTime = 15514,
    Guild_fight_infoUp = 30030,
    Guild_fight_infoDown = 30030
}
