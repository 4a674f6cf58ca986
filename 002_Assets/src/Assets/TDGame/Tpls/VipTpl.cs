/*
 * ScriptableObject asset holding per-level VIP privileges as VipTplItem rows.
 */
using UnityEngine;

public class VipTpl : ScriptableObject
{
    public VipTplItem[] tpls;
}
