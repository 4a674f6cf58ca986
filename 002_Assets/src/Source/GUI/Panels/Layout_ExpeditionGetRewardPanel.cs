/*
 * Layout_Panel subclass holding a close button, a PhalanxBox, and initial position and spacing
 * vectors.
 */
using Logic;
using UnityEngine;

public class Layout_ExpeditionGetRewardPanel : Layout_Panel
{
    public UIButton btnClose;
    public PhalanxBox phalanxBox;
    public Vector2 vec2InitPosition;
    public Vector2 vec2Spacing;
}
