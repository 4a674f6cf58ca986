/*
 * ScriptableObject asset holding the equipment table as EquipTplItem rows.
 */
using UnityEngine;

public class EquipTpl : ScriptableObject
{
    public EquipTplItem[] tpls;
}
