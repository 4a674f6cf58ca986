/*
 * Extends Layout_ItemSlot with a label, scale, delay and time floats, and an EaseType value.
 */
using UnityEngine;


public class Layout_BackPackItemSlot : Layout_ItemSlot
{
    public UILabel txtLabel;
    public float scale;
    
    public float delay;    
    public float time;
    
    public EaseType easeType;
}
