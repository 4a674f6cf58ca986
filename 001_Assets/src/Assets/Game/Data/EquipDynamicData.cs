/// <summary>
/// Holds an equipment piece's slot, owner and grade; the index properties turn 1-based values into
/// 0-based ones, with gradeIndex clamped at 0.
/// </summary>
public class EquipDynamicData
{
    public int position = 1;
    public HeroData hero;
    public int grade;
    public int enchantExp;

    public int positionIndex { get { return position - 1; } }
    public int gradeIndex { get { return grade - 1 < 0 ? 0 : grade - 1; } }
    public bool isEnabled { get { return hero != null && hero.dynamicData != null && grade >= hero.dynamicData.grade; } }
}
