/*
 * Layout_Panel subclass holding a Phalanx, a back button, name and sum labels, and an icon.
 */
using UnityEngine;

public class Layout_PathPanel : Layout_Panel
{
    public Phalanx item;
    public UIButton backBtn;
    public UILabel name;
    public UISprite icon;
    public UILabel sum;
}
