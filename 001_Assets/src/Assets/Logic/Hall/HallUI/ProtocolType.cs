// Protocol codes that the hall names by their reply.
public enum ProtocolType
{
    UpdatePlayerDate_L = 13018,
    RequestShopTime = 15514
}
