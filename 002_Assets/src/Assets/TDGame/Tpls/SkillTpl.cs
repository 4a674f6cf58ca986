/*
 * ScriptableObject asset holding the skill table as SkillTplItem rows.
 */
using UnityEngine;

public class SkillTpl : ScriptableObject
{
    public SkillTplItem[] tpls;
}
