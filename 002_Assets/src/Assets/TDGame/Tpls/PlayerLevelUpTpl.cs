/*
 * ScriptableObject asset holding the team level table as PlayerLevelUpTplItem rows.
 */
using UnityEngine;

public class PlayerLevelUpTpl : ScriptableObject
{
    public PlayerLevelUpTplItem[] tpls;
}
