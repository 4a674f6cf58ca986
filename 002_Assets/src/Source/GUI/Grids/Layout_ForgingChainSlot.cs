/*
 * MonoBehaviour holding four sprites for one chain slot: foreground, icon, part and selecting
 * icon.
 */
using UnityEngine;

public class Layout_ForgingChainSlot : MonoBehaviour
{
    #region Components
    public UISprite spriteForeground;
    public UISprite spriteIcon;
    public UISprite spritePart;
    public UISprite spriteSelectingIcon;
    #endregion
}
