/*
 * List item layout pairing an icon sprite with an integer equipment value.
 */
using UnityEngine;

public class Layout_GuildEquipmentItem : MonoBehaviour
{
    public UISprite icon;
    public int equipment;
}
