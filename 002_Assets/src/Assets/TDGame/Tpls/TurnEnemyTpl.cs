/*
 * ScriptableObject asset holding enemy heroes of turns as TurnEnemyTplItem rows.
 */
using UnityEngine;

public class TurnEnemyTpl : ScriptableObject
{
    public TurnEnemyTplItem[] tpls;
}
