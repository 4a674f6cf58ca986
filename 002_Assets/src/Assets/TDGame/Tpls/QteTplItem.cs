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
}
