// Alignment of a JZLocalize label.
public enum JZAlignment
{
    Left,
    center,
    right,
}
