namespace Config.NestedTypes
{
    // A list of hero ids; named by a using alias only.
    public class HeroIdListLite
    {
    }
}
