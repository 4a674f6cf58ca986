/*
 * Unity asset mapping each hero id to an int background value.
 */
using UnityEngine;

public class HeroBgTpl : ScriptableObject {

    public HeroBgTplItem[] tpls;
}

[System.Serializable]
public class HeroBgTplItem
{
    public int hero_id;
    public int BG;
    public HeroBgType GetBgType
    {
        get
        {
            // A plain cast, so values with no matching enum member pass through unchecked.
            return (HeroBgType)BG;
        }
    }
}
