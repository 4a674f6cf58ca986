/*
 * ScriptableObject asset holding the QTE table as QteTplItem rows.
 */
using UnityEngine;

public class QteTpl : ScriptableObject
{
    public QteTplItem[] tpls;
}
