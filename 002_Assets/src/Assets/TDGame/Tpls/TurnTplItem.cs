// A turn (level) of a chapter: its cost, limits, scene and three waves of enemies (TurnEnemyTpl ids).
[System.Serializable]
public class TurnTplItem
{
    /// <summary>
    /// Unity keeps each field, every array included, by its name in the table asset; renaming or
    /// retyping one drops the stored values.
    /// </summary>
    public int tplID;
    public int chapter_id;
    public int pre_turn;
    public string sname;
    public string desc;
    public string icon;
    public int vit;
    public int lose_vit;
    public int max_times;
    public int can_repeate;
    public int hero_level_limit;
    public int[] hero_type_limit;
    public int[] hero_limit;
    public string[] bgs;
    public string[] musics;
    public int[] order0;
    public int[] order1;
    public int[] order2;
    public int[] order0_energy;
    public int[] order1_energy;
    public int[] order2_energy;
    public int[] reward_types;
    public int[] reward_ids;
    public int[] reward_counts;
}
