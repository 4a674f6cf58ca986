/// <summary>
/// One QTE template row: name, texts, effect names, per-battle-type trigger chances and damage,
/// plus extra chances for listed turns and server-open days.
/// </summary>
[System.Serializable]
public class QteTplItem
{
    public int id;
    public int num_times;
    public string str_qte_name;
    public string str_desc;
    public string str_gain_rule;
    public string str_fx_idle;
    public string str_fx_qte;
    public string str_fx_hit;
    public int[] probability;       //各战斗类型 (DotaType) 触发的概率 (%)
    public int[] turn_ids;          //另有加成的关卡
    public int[] turn_probability;  //这些关卡加的概率 (%)
    public int[] day_probability;   //开服第几天加的概率 (%)
    public int[] hurt;              //各战斗类型的QTE伤害
    public int[] super_hurt;        //各战斗类型的QTE大招伤害
}
