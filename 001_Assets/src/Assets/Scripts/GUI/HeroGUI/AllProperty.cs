// One property of a hero (named by OT "Hero_<property>"): the hero's own value and what his worn equipment and skills add.
public class AllProperty
{
    public string heroPropertyName;
    public int heroProperty;
    public int equipsProperty;
    public int skillProperty;
}
