// The chat channels, as the server numbers them (ChatManager's GUILD_CHAT, WORLD_CHAT, PRIVATE_CHAT).
public enum ChatType
{
    TType_Legion = 1,
    TType_World = 2,
    TType_Private = 3,
}
