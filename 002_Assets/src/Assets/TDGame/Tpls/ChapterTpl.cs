/*
 * ScriptableObject asset holding the chapter table as ChapterTplItem rows.
 */
using UnityEngine;

public class ChapterTpl : ScriptableObject
{
    public ChapterTplItem[] tpls;
}
