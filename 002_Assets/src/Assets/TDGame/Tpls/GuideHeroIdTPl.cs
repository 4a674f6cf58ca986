/*
 * Unity asset holding a list of items, each with just one int id.
 */
using UnityEngine;

/// <summary>
/// 引导副本中第一个冲锋怪物的id
/// </summary>
public class GuideHeroIdTPl : ScriptableObject {

    public GuideHeroIdTPlItem[] tpls;
}
[System.Serializable]
public class GuideHeroIdTPlItem
{
    public int id;          //型号
}
