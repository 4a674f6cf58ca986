// Stand-in for NGUI 3.x (the UI kit, which can't be had here): a label keeps its text and text settings.
public class UILabel : UIWidget
{
    public enum Effect { None, Shadow }
    public enum Overflow { ShrinkContent }

    // serialized as NGUI's own field, so a prefab gives a label its text and a copy keeps it
    [UnityEngine.SerializeField] private string mText = "";

    public int fontSize = 16;
    public NGUIText.Alignment alignment;
    public Overflow overflowMethod;
    public Effect effectStyle;
    public bool applyGradient;
    public bool supportEncoding = true;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}
