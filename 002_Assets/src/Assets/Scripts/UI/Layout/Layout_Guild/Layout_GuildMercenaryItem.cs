/*
 * Mercenary entry layout with a level label and an icon sprite.
 */
using UnityEngine;

public class Layout_GuildMercenaryItem : MonoBehaviour {
    public UILabel level;
    public UISprite icon;
}
