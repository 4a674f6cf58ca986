/*
 * MonoBehaviour holding one row's background and icon sprites with desc, name and sum labels.
 */
using UnityEngine;

public class Layout_GoodsFromItem : MonoBehaviour
{
    public UISprite bg;
    public UISprite imgItem;
    public UILabel desc;
    public UILabel name;
    public UILabel sum;
}
