/*
 * Unity asset giving a stone count for each id and star pair.
 */
using UnityEngine;

public class HeroToStoneTpl : ScriptableObject {
    public HeroToStone[] tpls;
}

[System.Serializable]
public class HeroToStone
{
    public int id;
    public int star;
    public int stone;
}
