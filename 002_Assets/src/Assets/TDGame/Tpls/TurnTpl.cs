/*
 * ScriptableObject asset holding the turn table as TurnTplItem rows.
 */
using UnityEngine;

public class TurnTpl : ScriptableObject
{
    public TurnTplItem[] tpls;
}
