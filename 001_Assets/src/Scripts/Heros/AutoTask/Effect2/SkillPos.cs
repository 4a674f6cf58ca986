// A skill's slot: the value indexes the hero's skill levels; Common is the basic attack.
public enum SkillPos
{
    Common = -1,
    SKILL0 = 0,
    SKILL1 = 1,
    SKILL2 = 2,
    SKILL3 = 3,
    SkillUnitPos1 = SKILL0,
    SkillUnitPos2 = SKILL1,
    SkillUnitPos3 = SKILL2,
    SkillUnitPos4 = SKILL3,
}
