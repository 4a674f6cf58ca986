/*
 * Unity asset of hero templates: icon, atlas and soul stone ids, name and text, a queue defaulting
 * to zero, starting soul stones and star, and move distances.
 */
using UnityEngine;

public class HeroTpl : ScriptableObject {
    public HeroTplItem[] tpls;
}

[System.Serializable]
public class HeroTplItem{
	public int tplID;
	public int icon;
    public int heroAtlas;		//小图标图集
    public string name;
	public string desc;
	public int queue = 0;
    public int birthSoulStone;
    public int baseStar;

    public string faceBookHeroDes;
    public string faceBookHeroPicUrl;
    public int type;    //0.破灭1.圣光2.天灾3.永暗
    public int soulStoneTplID;

    public int baseMoveDistance;
    public int baseSuperActionDistance;
}
