/*
 * Layout_Panel subclass holding btnClose, one Layout_HeroDetailedInfoItem, and left and right
 * pointer objects.
 */
using UnityEngine;

public class Layout_HeroDetailedInfoPanel : Layout_Panel
{
    public UIButton btnClose;
    public Layout_HeroDetailedInfoItem heroDetailedInfoItem;
    public GameObject goLeftPointer;
    public GameObject goRightPointer;
}
