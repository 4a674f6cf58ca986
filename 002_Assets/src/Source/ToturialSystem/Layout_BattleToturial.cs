/*
 * Extends Layout_BaseToturial with a photo texture, turnID, appearTime and a suffix sprite, plus
 * leftPos and rightPos, each a serializable PosRecord of five Vector3 positions that edits as one
 * Inspector block.
 */
using UnityEngine;
using DataTable;

public class Layout_BattleToturial : Layout_BaseToturial
{
    public UITexture texPhoto;
    public int turnID;
    public AppearTime appearTime;
    public PosRecord leftPos;
    public PosRecord rightPos;

    //拍戏角色的上下遮罩
    public UISprite imgSuffix;
}

[System.Serializable]
public class PosRecord
{
    public Vector3 iconPos;
    public Vector3 nameBgPos;
    public Vector3 namePos;
    public Vector3 contentBgPos;
    public Vector3 contentPos;
}
