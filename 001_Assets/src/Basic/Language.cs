// Language of the texts (the text table is OT_<Language>).
public enum Language
{
    ZH_CN,
    EN_US,
}
