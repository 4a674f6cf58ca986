/*
 * Unity asset giving the experience needed for the next level, by id and level.
 */
using UnityEngine;

public class HeroLvupTpl : ScriptableObject {

    public HeroLvupTplItem[] tpls;
}

[System.Serializable]
public class HeroLvupTplItem
{
    public int id;
    public int level;
    public int next_exp;
}
