/*
 * Equipment item view component that lazily caches its layout component and reads its icon sprite
 * and equipment value through it.
 */
using UnityEngine;
public class GuildEquipmentItem: MonoBehaviour
{
    private Layout_GuildEquipmentItem _mLayout;
    public GuildEquipmentItem () 
    {
    }
    
    /// <summary>
    /// GetComponent runs only while the cached layout is null; later reads reuse it.
    /// </summary>
    private Layout_GuildEquipmentItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GuildEquipmentItem>();
            }
            
            return _mLayout;
        }
    }

    public UISprite icon
    {
        get
        {
            return _layout.icon;
        }
    }

    public int equipment
    {
        get
        {
            return _layout.equipment;
        }
    }
    
    public void equipmentInfo(long equipmentId)
    {
        icon.spriteName = "80002";
    }

}
