/*
 * Wraps a chapter's table row, copying its open days, dropped goods and listed heroes into lists
 * once when built.
 */
using System;
using System.Collections.Generic;

// A chapter built from its table row, with its turns.
public class TurnChapter
{
    public ChapterTplItem tpl;
    public List<Turn> turns = new List<Turn>();
    public List<Week> openDay;
    public List<int> dropGoods;
    public List<int> referHeros;

    public TurnChapter(ChapterTplItem tpl)
    {
        this.tpl = tpl;
        // Missing arrays become empty lists; open days are cast from their ints to Week.
        openDay = new List<int>(tpl.open_day ?? new int[0]).ConvertAll(d => (Week)d);
        dropGoods = new List<int>(tpl.drop_goods ?? new int[0]);
        referHeros = new List<int>(tpl.refer_heros ?? new int[0]);
    }

    public int tplID { get { return tpl.tplID; } }
    public string name { get { return tpl.name; } }
    public int levelLimit { get { return tpl.level_limit; } }
    /// <summary>
    /// activity_type is cast straight to ActivityType.
    /// </summary>
    public ActivityType activityType { get { return (ActivityType)tpl.activity_type; } }
}
