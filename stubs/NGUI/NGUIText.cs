// Stand-in for NGUI 3.x (the UI kit, which can't be had here): text settings.
public static class NGUIText
{
    public enum Alignment { Left = 1, Center, Right }
}
