// Stand-in for NGUI 3.x (the UI kit, which can't be had here): a widget showing a whole texture.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    private Texture _texture;

    public Texture mainTexture
    {
        get { return _texture; }
        set { _texture = value; }
    }
}
