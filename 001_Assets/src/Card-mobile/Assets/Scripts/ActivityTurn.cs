// A turn of an activity copy: it also asks for a player level.
public class ActivityTurn : Turn
{
    public ActivityTurn(TurnTplItem tpl) : base(tpl)
    {
    }

    public int heroLevelLimit { get { return tpl.hero_level_limit; } }
}
