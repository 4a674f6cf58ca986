// Stand-in for NGUI 3.x (the UI kit, which can't be had here): a widget keeps its colour, size and depth.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Center = 4 }

    private Color _color = Color.white;
    private int _width = 100;
    private int _height = 100;

    public int depth;

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public override float alpha
    {
        get { return _color.a; }
        set { _color.a = value; }
    }

    public int width
    {
        get { return _width; }
        set { _width = Mathf.Max(2, value); }
    }

    public int height
    {
        get { return _height; }
        set { _height = Mathf.Max(2, value); }
    }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }

    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
    }
}
