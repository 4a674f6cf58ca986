// A member's office in the guild (Get_guild_memberDown.office): the lower, the higher.
public enum OfficeType : byte
{
    President = 1,
    VicePresident = 2,
    Elite = 3
}
