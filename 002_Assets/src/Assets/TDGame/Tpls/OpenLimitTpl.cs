/*
 * ScriptableObject asset holding the feature-unlock limits as OpenLimitTplItem rows.
 */
using UnityEngine;

public class OpenLimitTpl : ScriptableObject
{
    public OpenLimitTplItem[] tpls;
}
