/*
 * ScriptableObject asset holding the seven-day event table as SevenDaysTplItem rows.
 */
using UnityEngine;

public class SevenDaysTpl : ScriptableObject
{
    public SevenDaysTplItem[] tpls;
}
