/*
 * MonoBehaviour holding one goods entry's icon sprite, name label and foreground sprite.
 */
using UnityEngine;

public class Layout_GoodsItem : MonoBehaviour
{
    public UISprite iconSprite;
    public UILabel nameLabel;
    public UISprite foregroundSprite;
}
