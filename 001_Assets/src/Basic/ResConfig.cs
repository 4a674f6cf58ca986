// Names of the game's resources.
public class ResConfig
{
    public enum SceneName
    {
        Game,
    }
}
