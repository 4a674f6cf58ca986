/*
 * Unity asset of per-hero star rows giving attribute growth values and the soul stones needed.
 */
using UnityEngine;

public class HeroStarTpl : ScriptableObject {

    public HeroStarTplItem[] tpls;
}

[System.Serializable]
public class HeroStarTplItem {
    public int tplID;
    public int star;
    public int strengthGrowup;
    public int intelligenceGrowup;
    public int agilityGrowup;
    public int needSoulStone;
}
