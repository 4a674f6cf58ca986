/*
 * MonoBehaviour holding one item row: an icon sprite plus name, desc and sum labels.
 */
using UnityEngine;

public class Layout_GetSoulStoneItem : MonoBehaviour
{
    public UISprite imgItem;
    public UILabel name;
    public UILabel desc;
    public UILabel sum;
}
