// A chapter of the copy book: its kind (DotaType), the weekdays it opens and what it shows.
[System.Serializable]
public class ChapterTplItem
{
    public int tplID;
    public int type;
    public string name;
    public int level_limit;
    public int activity_type;
    public int[] open_day;
    public int[] drop_goods;
    public int[] refer_heros;
    public string bossIcon;
}
