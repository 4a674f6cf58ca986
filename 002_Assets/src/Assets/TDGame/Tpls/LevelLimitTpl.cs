/*
 * Unity asset pairing a string id with a level number.
 */
using UnityEngine;

public class LevelLimitTpl : ScriptableObject
{
    public LevelLimitTplItem[] tpls;
}
[System.Serializable]
public class LevelLimitTplItem
{
    public string id;
    public int level;
}
