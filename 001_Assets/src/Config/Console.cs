namespace Config
{
    // The game's debug console; the files that name it (through a using alias) call none of its members.
    public static class Console
    {
    }
}
