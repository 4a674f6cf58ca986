// Where an effect shows on a hero; the "_p" kinds follow the hero.
public enum EffectPos
{
    bottom,
    Bottom = bottom,
    FLOOR = bottom,
    root = bottom,
    center,
    Center = center,
    Mid = center,
    top,
    Top = top,
    HEAD = top,
    bottom_p,
    center_p,
    CenterFollow = center_p,
    top_p,
    Hand,
}
