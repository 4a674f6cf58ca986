// An enemy hero of a turn: which hero, how strong, and what it gains above its base.
[System.Serializable]
public class TurnEnemyTplItem
{
    public int turn_hero_id;
    public int hero_id;
    public int grade = 1;
    public int star = 1;
    public int level = 1;
    public int is_boss;
    public int add_attack;
    public int add_magic;
    public int add_defense;
    public int add_anti_magic;
    public int add_max_health;
    public int add_attack_speed;
}
