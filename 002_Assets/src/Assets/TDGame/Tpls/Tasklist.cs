// 成就/任务
[System.Serializable]
public class Tasklist
{
    /// <summary>
    /// Key of this achievement or task row.
    /// </summary>
    public int task_id;
    public int type;
    public string name;
    public string desc;
    public int iocn;
    public int event_type;
    public int[] event_value;
    public string event_params;
    /// <summary>
    /// Reward item id; award_sum and award_exp give the amounts granted.
    /// </summary>
    public int award_goods;
    public int award_sum;
    public int award_exp;
    public int unshow_type;
    public int[] goto_type;
}
