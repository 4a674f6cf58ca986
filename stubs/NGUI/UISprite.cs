// Stand-in for NGUI 3.x (the UI kit, which can't be had here): a sprite keeps its atlas and sprite name.
public class UISprite : UIBasicSprite
{
    private string _spriteName;
    private UIAtlas _atlas;

    public string spriteName
    {
        get { return _spriteName; }
        set { _spriteName = value; }
    }

    public UIAtlas atlas
    {
        get { return _atlas; }
        set { _atlas = value; }
    }
}
