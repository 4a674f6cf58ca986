/*
 * MonoBehaviour holding an icon sprite and a foreground sprite for one equipment slot.
 */
using UnityEngine;

public class Layout_EquipmentItemSlot : MonoBehaviour
{
    public UISprite imgIcon;
    public UISprite foreGround;
    
}
