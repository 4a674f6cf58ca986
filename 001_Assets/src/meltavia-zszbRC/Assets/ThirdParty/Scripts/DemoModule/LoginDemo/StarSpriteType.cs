// What a star of the login-screen game is, and where it is in its life.
public enum StarSpriteType
{
    Star,
    Bomb
}

public enum StarSpriteState
{
    Active,
    ToDeath,
    Death
}
