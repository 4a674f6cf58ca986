/*
 * Base MonoBehaviour holding icon, part and background sprites; Layout_BackPackItemSlot extends
 * it.
 */
using UnityEngine;

public class Layout_ItemSlot : MonoBehaviour
{
    public UISprite imgIcon;
    public UISprite imgPart;
    public UISprite imgBG;
}
