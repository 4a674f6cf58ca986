// Source of the game's texts by key (used by JZLocalize labels).
public interface IOTManager
{
    string GetOT(string key, string[] args);
}
