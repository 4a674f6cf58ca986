using System.Collections.Generic;

// A turn of an activity copy: it also asks for a player level.
public class ActivityTurn : Turn
{
    public ActivityTurn(TurnTplItem tpl) : base(tpl)
    {
    }

    public int heroLevelLimit { get { return tpl.hero_level_limit; } }

    // The hero kinds that may fight here, and the heroes (tplIDs; none listed: any of those kinds).
    public List<HeroType> heroTypeLimit
    {
        get { return new List<int>(tpl.hero_type_limit ?? new int[0]).ConvertAll(t => (HeroType)t); }
    }

    public List<int> heroLimit
    {
        get { return new List<int>(tpl.hero_limit ?? new int[0]); }
    }
}
