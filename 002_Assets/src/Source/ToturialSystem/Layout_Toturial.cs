/*
 * Extends Layout_BaseToturial with current and next ToturialType values and two UIAnchor
 * references.
 */
using Logic;
using UnityEngine;

public class Layout_Toturial : Layout_BaseToturial
{
    public ToturialType type;
    public ToturialType nextType;
    public UIAnchor anchorHand;
    public UIAnchor anchorCircle;
}
